/*
 * Holds the flag image, name label, button and numeric id for one entry in a language list.
 */
using DraviBex.SharedLogicClient;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour
{
	[SerializeField] public Image Flag;
	[SerializeField] public TextMeshProUGUI Name;
	[SerializeField] public Button Button;
	public int LanguageId;
}
