/*
 * Runs a star-rating prompt: clicking a star recolors the row, and after a short delay a high
 * rating opens the store page while a low one opens a feedback screen. Either way the game is
 * marked never to be rated again and the prompt closes.
 */
using System.Collections;
using static DraviBex.SharedLogicClient.SharedLogicCommand;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class RateGameScreen : MonoBehaviour
{
	private const float REDIRECT_DELAY = 0.2f;
	
	[Dependency] private Gui _gui;
	
	[SerializeField] private Button[] _stars;
	[SerializeField] private Color _ratedColor;
	[SerializeField] private Color _specialColor;
	[SerializeField] private int _specialButtonIndex;
	
	private Color[] _originalColors;

	/// <summary>
	/// Records each star's starting color once, so OnEnable can restore it every time the prompt
	/// reopens.
	/// </summary>
	private void Awake()
	{
		ContainerHolder.Container.BuildUp(this);
		_originalColors = new Color[_stars.Length];
		for (int i = 0; i < _stars.Length; i++)
			_originalColors[i] = _stars[i].targetGraphic.color;
	}

	private void OnEnable()
	{
		// Each time the prompt is shown, every star gets its recorded color except the one at
		// _specialButtonIndex, which gets _specialColor.
		for (int i = 0; i < _stars.Length; i++)
			_stars[i].targetGraphic.color = i != _specialButtonIndex ? _originalColors[i] : _specialColor;
	}

	public void Close()
	{
		RateGameModule.RateGameLater();
		_gui.Close(gameObject);
	}

	public void RateLater()
	{
		RateGameModule.RateGameLater();
		Close();
	}

	public void NeverRate()
	{
		RateGameModule.NeverRateGame();
		Close();
	}

	public void OnRatingStarClick(Button star)
	{
		int starIndex = -1;
		
		for (int i = 0; i < _stars.Length; i++)
		{
			if (_stars[i] == star)
			{
				starIndex = i;
				break;
			}
		}

		// Stars up to and including the clicked one take _ratedColor and later ones turn gray;
		// clicking index 2 colors 0 to 2 and grays the rest.
		for (int i = 0; i < _stars.Length; i++)
			_stars[i].targetGraphic.color = i > starIndex ? Color.gray : _ratedColor;

		// Index 3 is the fourth star, so four or more stars lead to the store page.
		if (starIndex >= 3)
			StartCoroutine(RedirectToGooglePlay());
		else
			StartCoroutine(ShowMessageBox());
	}
	
	private IEnumerator RedirectToGooglePlay()
	{
		RateGameModule.NeverRateGame();
		yield return new WaitForSeconds(REDIRECT_DELAY);
		Application.OpenURL("market://details?id=com.lorralio.metalmadness");
		Close();
	}

	private IEnumerator ShowMessageBox()
	{
		RateGameModule.NeverRateGame();
		yield return new WaitForSeconds(REDIRECT_DELAY);
		_gui.Show<SendFeedbackScreen>(GuiScreenType.SendFeedbackScreen);
		Close();
	}
}
