/*
 * Tags a tutorial hint popup with the step it belongs to.
 */
using UnityEngine;

public class TutorialPopup : MonoBehaviour
{
    public TutorialStep step;
}
