/*
 * Highlights one UI control per tutorial step. Each instance is tied to one step. When the shared
 * static CurrentStep equals that step and the parent screen or dialog is on top, it dims the
 * screen with a TutorialBackground, lifts the target above the dimming, points an arrow at it and
 * shows the matching TutorialPopup hints. Clicking the target's button, or the parent losing the
 * top spot, puts the target back, advances CurrentStep and sends the new step to the shared-logic
 * TutorialModule. The first instance to start sets CurrentStep from the module's saved step, and
 * every instance then reads and writes that one static value.
 */
using UnityEngine;
using DesertWars;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityDI;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    [Dependency] private Gui _gui;
    [Dependency] private TutorialModule _tutorialModule;
    [Dependency] private ChestSlotsModule _chestSlotsModule;
    [Dependency] private WeaponsModule _weaponsModule;
    [Dependency] private DesertWarsConfig _config;
    [Dependency] private SharedTime _sharedTime;

    [SerializeField] private TutorialStep Step;
    [SerializeField] private ArrowSide arrowSide;
    [Header("Optional settings")]
    [SerializeField] private GameObject ParentScreen;
    [SerializeField] private GameObject targetGameObject;
    [SerializeField] private Button button;

    /// <summary>
    /// Filled on the first ShowStep from the background's children, inactive ones included, and
    /// reused after that.
    /// </summary>
    private TutorialPopup[] tutorialPopups;
    private Transform currentRoot;
    /// <summary>
    /// Saved in ShowStep just before the target is reparented, so HideStep can put it back in the
    /// same place in its original hierarchy.
    /// </summary>
    private Transform originalParent;
    private int originalSiblingIndex;

    private bool isOn;

    /// <summary>
    /// Static, so only the first Tutorial to run Start sets CurrentStep from saved state; later
    /// instances keep the value that earlier ones have moved on.
    /// </summary>
    private static bool initialized;

    public static TutorialStep CurrentStep = TutorialStep.None;

    private enum ArrowSide
    {
        None,
        Top,
        Right
    }

    void Start()
    {
        ContainerHolder.Container.BuildUp(this);

        // Must run before the check below, because that check compares against the CurrentStep it
        // sets.
        Initialize();

        if (button == null)
        {
            button = GetComponent<Button>();
        }

        if (targetGameObject == null)
        {
            targetGameObject = gameObject;
        }

        // Only the component is destroyed, not the GameObject, so a control whose step has already
        // passed keeps working normally.
        if (CurrentStep > Step || _config.DisableTutorial)
        {
            Destroy(this);
            return;
        }
    }

    private void Initialize()
    {
        if (initialized)
        {
            return;
        }

        initialized = true;

        // Saved steps before CollectFirstChest resume at CanUpgradeSniper when chest slot 0 is
        // empty, and at None when it holds a chest. Steps from CollectFirstChest up to Finished
        // also resume at CanUpgradeSniper, and later steps stay as they are.
        CurrentStep = _tutorialModule.CurrentStep;

        if (CurrentStep < TutorialStep.CollectFirstChest)
        {
            if (!_chestSlotsModule.SlotIsEmpty(0))
            {
                CurrentStep = TutorialStep.None;
            }
            else
            {
                CurrentStep = TutorialStep.CanUpgradeSniper;
            }
        }
        else if (CurrentStep < TutorialStep.Finished)
        {
            CurrentStep = TutorialStep.CanUpgradeSniper;
        }
    }

    /// <summary>
    /// A CollectFirstChest highlight that is still showing counts as done when its object is
    /// disabled. NextStep itself also sets enabled to false, but HideStep has already cleared isOn
    /// by then, so this handler does not run a second time.
    /// </summary>
    private void OnDisable()
    {
        if (isOn && Step == TutorialStep.CollectFirstChest)
        {
            NextStep();
        }
    }

    private void NextStep()
    {
        if (!isOn)
        {
            return;
        }

        HideStep();

        // Moves to the next enum value. For example, if that value is HaveFirstChest, the checks
        // below redirect it based on chest slot 0.
        CurrentStep = Step + 1;

        if (CurrentStep == TutorialStep.HaveFirstChest)
        {
            if (_chestSlotsModule.IsOpeningChest(0, _sharedTime.Now))
            {
                CurrentStep = TutorialStep.OpenFirstChest;
            }

            // Runs after the opening check, so an empty slot wins and sends the player back to
            // CollectFirstChest.
            if (_chestSlotsModule.SlotIsEmpty(0))
            {
                CurrentStep = TutorialStep.CollectFirstChest;
            }
        }

        SharedLogicCommand.TutorialModule.SetStep(CurrentStep);
        // Stops Update, so this instance can never show its step again.
        enabled = false;
    }

    private bool CheckParentIsOnTop()
    {
        // No ParentScreen means there is no restriction. Otherwise the parent must be the top
        // dialog when any dialog is visible, or the top screen when none is.
        return ParentScreen == null
               || (_gui.AnyVisibleDialog && _gui.TopDialog != null && _gui.TopDialog.gameObject == ParentScreen)
               || (!_gui.AnyVisibleDialog && _gui.TopScreen != null && _gui.TopScreen.gameObject == ParentScreen);
    }

    private bool CanShowStep()
    {
        return CurrentStep == Step;
    }

    void Update()
    {
        if (CanShowStep() && !isOn && CheckParentIsOnTop())
        {
            ShowStep();
        }

        // Leaving the parent screen, for example when another dialog opens over it, also counts as
        // finishing the step.
        if (isOn && !CheckParentIsOnTop())
        {
            NextStep();
        }

        // The GoToConstructor instance moves any earlier CurrentStep up to its own step, so that
        // step is shown even if earlier steps were never reached.
        if (CurrentStep < TutorialStep.SwitchTabToUpgrade && Step == TutorialStep.GoToConstructor)
        {
            CurrentStep = TutorialStep.GoToConstructor;
        }
    }

    void ShowStep()
    {
        // Layout groups are turned off first, so that removing the target from its parent does not
        // make the siblings reflow into its slot.
        DisableLayout();

        var tutorialBackground = _gui.Show<TutorialBackground>(GuiScreenType.Dialog, false);

        tutorialBackground.FadeIn();

        // The background goes to the target's root transform as the last sibling, so it draws over
        // everything else there. Its position and scale are reset because reparenting keeps the
        // old values.
        tutorialBackground.transform.SetParent(targetGameObject.transform.root);
        tutorialBackground.transform.SetAsLastSibling();
        ((RectTransform) tutorialBackground.transform).anchoredPosition = Vector2.zero;
        tutorialBackground.transform.localScale = Vector3.one;

        originalParent = targetGameObject.transform.parent;
        originalSiblingIndex = targetGameObject.transform.GetSiblingIndex();

        // worldPositionStays is true, so the target stays where it appears on screen while
        // becoming a child of the background and drawing above the dimming.
        targetGameObject.transform.SetParent(tutorialBackground.gameObject.transform, true);

        if (arrowSide == ArrowSide.Top)
        {
            // The arrow tip sits just past the edge of the button graphic. For example, a graphic
            // 100 units high puts it 100 / 2 × 1.1 = 55 units above the target's local position.
            var height = button.targetGraphic.rectTransform.rect.height / 2f * 1.1f;
            tutorialBackground.ShowArrowTop(targetGameObject.transform.localPosition + Vector3.up * height);
        }

        if (arrowSide == ArrowSide.Right)
        {
            var width = button.targetGraphic.rectTransform.rect.width / 2f * 1.1f;
            tutorialBackground.ShowArrowRight(targetGameObject.transform.localPosition + Vector3.right * width);
        }

        if (tutorialPopups == null)
        {
            tutorialPopups = tutorialBackground.GetComponentsInChildren<TutorialPopup>(true);
        }

        for (var i = 0; i < tutorialPopups.Length; i++)
        {
            // Only the hint popups whose step equals CurrentStep stay active.
            tutorialPopups[i].gameObject.SetActive(tutorialPopups[i].step == CurrentStep);
        }

        // Raises the popups' shared parent above the reparented target so that the hints draw on
        // top of it. This needs at least one TutorialPopup under the background.
        tutorialPopups[0].transform.parent.SetAsLastSibling();

        // Clicking the highlighted button finishes the step. HideStep removes this listener again.
        button.onClick.AddListener(NextStep);

        isOn = true;
        GameStatistics.OnTutorialStatStep(Step.ToString());
    }

    void HideStep()
    {
        // Parent and sibling index are restored before the layouts are turned back on, so the
        // layout groups place the target in its original slot.
        targetGameObject.transform.SetParent(originalParent);
        targetGameObject.transform.SetSiblingIndex(originalSiblingIndex);

        var tutorialBackground = _gui.Get<TutorialBackground>();
        // FadeOut hides the background itself when the fade ends.
        tutorialBackground.FadeOut();
        tutorialBackground.HideArrow();

        EnableLayout();

        button.onClick.RemoveListener(NextStep);

        isOn = false;
    }

    private void DisableLayout()
    {
        // GetComponentInParent checks the target first and then its ancestors, and returns the
        // nearest match of each layout type. EnableLayout finds the same components because it
        // runs after the target is back in place.
        var contentSizeFitter = targetGameObject.GetComponentInParent<ContentSizeFitter>();
        if (contentSizeFitter != null)
        {
            contentSizeFitter.enabled = false;
        }

        var gridLayoutGroup = targetGameObject.GetComponentInParent<GridLayoutGroup>();
        if (gridLayoutGroup != null)
        {
            gridLayoutGroup.enabled = false;
        }

        var horizontalLayoutGroup = targetGameObject.GetComponentInParent<HorizontalLayoutGroup>();
        if (horizontalLayoutGroup != null)
        {
            horizontalLayoutGroup.enabled = false;
        }

        var verticalLayoutGroup = targetGameObject.GetComponentInParent<VerticalLayoutGroup>();
        if (verticalLayoutGroup != null)
        {
            verticalLayoutGroup.enabled = false;
        }
    }

    private void EnableLayout()
    {
        var contentSizeFitter = targetGameObject.GetComponentInParent<ContentSizeFitter>();
        if (contentSizeFitter != null)
        {
            contentSizeFitter.enabled = true;
        }

        var gridLayoutGroup = targetGameObject.GetComponentInParent<GridLayoutGroup>();
        if (gridLayoutGroup != null)
        {
            gridLayoutGroup.enabled = true;
        }

        var horizontalLayoutGroup = targetGameObject.GetComponentInParent<HorizontalLayoutGroup>();
        if (horizontalLayoutGroup != null)
        {
            horizontalLayoutGroup.enabled = true;
        }

        var verticalLayoutGroup = targetGameObject.GetComponentInParent<VerticalLayoutGroup>();
        if (verticalLayoutGroup != null)
        {
            verticalLayoutGroup.enabled = true;
        }
    }


    [ContextMenu("Toggle Step")]
    void ToggleStep()
    {
        if (isOn)
        {
            HideStep();
        }
        else
        {
            ShowStep();
        }
    }

    [ContextMenu("ResetTutorial")]
    private void ResetTutorial()
    {
        // Writes only this PlayerPrefs key. It does not touch CurrentStep or the TutorialModule.
        PlayerPrefs.SetInt("CurrentTutorialStep", 0);
    }
}
