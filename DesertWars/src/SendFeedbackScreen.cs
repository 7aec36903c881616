/*
 * Feedback form screen. Send marks the rate prompt as never again, queues a feedback request with
 * the email and text, shows a thank-you message box and closes. NeverRate only marks the prompt
 * and closes. The send button is enabled only while the feedback text is long enough.
 */
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class SendFeedbackScreen : MonoBehaviour
{
        [Dependency] private Gui _gui;
        [Dependency] private LocalizationData _localization;
        [Dependency] private RequestQueue _requestQueue;

        [SerializeField] private TMP_InputField _email;
        [SerializeField] private TMP_InputField _feedback;
        [SerializeField] private Button _sendButton;
		
        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);

	        // Sets the button state for any text already in the field before the first change
	        // callback.
	        OnFeedbackChanged(_feedback.text);
        }
		
        public void NeverRate()
        {
            SharedLogicCommand.RateGameModule.NeverRateGame();
			Close();
        }

        public void Close()
        {
            _gui.Close(gameObject);
        }

        public void Send()
        {
	        SharedLogicCommand.RateGameModule.NeverRateGame();
	        // The response handler does nothing, so the form closes without waiting for the
	        // server's reply.
	        _requestQueue.SendRequest("Feedback", new S.Request
				{
                    SendFeedback = new S.SendFeedback
				    {
                        caption = "Feedback",
						description = _feedback.text,
                        email = _email.text
				    }
				}, 
				(response, collection) =>	{ });

			GenericMessageBoxScreen.Show(new GenericMessageBoxDef
	         {
		         Caption = _localization.Get("Message"),
		         Description = _localization.Get("ThanksForFeedback"),
		         ButtonALabel = _localization.Get("SystemOK"),
		         ButtonAAction = () => { },
		         AutoHide = true
	         });

	        Close();
        }

        public void OnFeedbackChanged(string text)
        {
	        // Needs more than three characters: four enables the button, three keeps it disabled.
	        _sendButton.interactable = text.Length > 3;
        }

        public void OnMailChanged(string text)
        {
	        
        }
}
