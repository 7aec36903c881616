/*
 * Loading screen view: a dependency container injects the localization source, then Start shows a
 * random localized tip and the build version. Each frame fills the progress bar from whatever
 * function GetProgress holds. The owner picks the background through SetLevelName and may set the
 * player id at any time.
 */
using System;
using DraviBex.Localization;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
	public class LoadingScreen : MonoBehaviour
	{
		[UnityDI.Dependency]
		private Gui _gui;

		[UnityDI.Dependency]
		private LocalizationData _localizationData;

		[SerializeField]
		private Image _progressBar;

		[SerializeField]
		private RawImage _screenImage;

		[SerializeField]
		private Texture2D[] _screens;

		[SerializeField]
		private TextMeshProUGUI _sceneName;

		[SerializeField]
		private TextMeshProUGUI _advice;

		[SerializeField]
		private TextMeshProUGUI _buildVersion;

		[SerializeField]
		private TextMeshProUGUI _playerId;

		private string[] advice = new string[]
		{
			"advice_01",
			"advice_02",
			"advice_03"
		};

		/// <summary>
		/// Returns 0 until the owner replaces it, which leaves the bar empty.
		/// </summary>
		public Func<float> GetProgress = () => 0f;

		private void OnEnable()
		{
			_buildVersion.text = string.Empty;
			_playerId.text = string.Empty;
		}

		private void Start()
		{
			UnityDI.ContainerHolder.Container.BuildUp(this);
			// Range with int arguments excludes the upper bound, so indices 0 to 2 are drawn.
			_advice.text = _localizationData.Get(this.advice[UnityEngine.Random.Range(0, this.advice.Length)]);
			_buildVersion.text = BuildVersionHelper.GetBuildVersion();
		}

		public void SetLevelName(string level)
		{
			UnityDI.ContainerHolder.Container.BuildUp(this);
			_sceneName.text = string.Empty;
			// Needs at least three screens: index 1 and 2 for these two levels, and 0 for any
			// other name.
			if (level == "Desert_Cosmodrome")
			{
				_screenImage.texture = _screens[1];
			}
			else if (level == "NightCity")
			{
				_screenImage.texture = _screens[2];
			}
			else
			{
				_screenImage.texture = _screens[0];
			}
		}

		private void Update()
		{
			_progressBar.fillAmount = GetProgress();
		}

		public void SetPlayerId(string playerId)
		{
			_playerId.text = playerId;
		}
	}
}
