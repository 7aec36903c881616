/*
 * Terms-of-use and privacy-policy acceptance popup. The two link buttons open external pages, and
 * accepting records the choice, logs statistics events and closes the popup through Gui.
 */
using DraviBex.UI;
using UnityDI;
using DesertWars;
using UnityEngine;

public class AgreementPopup : MonoBehaviour
{
    public const string ToUUrl = "http://studio.example/terms-of-use/";
    public const string PPUrl = "http://studio.example/privacy-policy/";

    public const string agreed_key = "agreed_key";

    [System.NonSerialized]
    public bool Agreed = false;

    [Dependency]
    private Gui _gui;

    [Dependency]
    private FlurryIntegration _flurryIntegration;

    void Awake()
    {
        ContainerHolder.Container.BuildUp(this);
    }

    void Start()
    {
        // Logged under the tutorial statistics step, like the accept event.
        GameStatistics.OnTutorialStatStep("AgreementShow");
    }

    public void ToUClick()
    {
        Application.OpenURL(ToUUrl);
    }

    public void PPClick()
    {
        Application.OpenURL(PPUrl);
    }

    public void AcceptClick()
    {
        Agreed = true;

        // Stored as 1 under agreed_key.
        PlayerPrefs.SetInt(agreed_key, 1);

        GameStatistics.OnTutorialStatStep("AgreementAccept");

        _gui.Close(gameObject);
    }
}
