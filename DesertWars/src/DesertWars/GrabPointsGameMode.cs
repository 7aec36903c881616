/*
 * Implements the GrabPoints mode on top of GameModeBase's match flow. At match start it adds the
 * cubes-to-win target to the HUD. It shows which team is counting down and swaps status hints on
 * the local player's death and respawn. On the master client it spawns pickups from server
 * messages.
 */
namespace DesertWars
{
   using DraviBex.Localization;
   using DraviBex.SharedLogic.Modules;
   using DraviBex.UI;
   using TestPlugins.DesertWars.Protobuff;
   using UnityEngine;

   public class GrabPointsGameMode : GameModeBase
	{
      [SerializeField]
	   private int _collectToWin;

      [SerializeField]
      private int _countdownSecondsMax;
   
      [SerializeField]
      private PhotonView _photonView;

      private GameMode _mode;
      private int LastSpawnPointIndex;

      [SerializeField]
      private int _maxPickupSpawn = 15;
      [SerializeField]
      private float PickableRespawnPeriod = 10f;

      /// <summary>
      /// Builds the score line with the local player's team score always first, under the BlueTeam
      /// label; on team Beta, Beta's score comes before Alpha's.
      /// </summary>
      private string TeamScoreString
      {
         get
         {
            var alphaScore = _scoreboardStateHolder.State.AlphaScore;
            var betaScore = _scoreboardStateHolder.State.BetaScore;

            if (PhotonNetwork.player.GetTeam() == Team.Alpha)
            {
               return string.Format("{0} {1} : {2} {3}", _localizationData.Get("BlueTeam"), alphaScore, betaScore, _localizationData.Get("RedTeam"));
            }
            else
            {
               return string.Format("{0} {1} : {2} {3}", _localizationData.Get("BlueTeam"), betaScore, alphaScore, _localizationData.Get("RedTeam"));
            }
         }
      }

      /// <summary>
      /// Items may drop under the same rule as pickup spawning, that is, once the match has
      /// started.
      /// </summary>
      public override bool IsDropItemsAllowed
      {
         get { return IsSpawnPickupsAllowed(); }
      }

      public override GameMode Mode
      {
         get { return GameMode.GrabPoints; }
      }

      /// <summary>
      /// The local player's own team is labelled BlueTeam and the other team RedTeam.
      /// </summary>
      private string CountdownTeamNameForPlayer(Team countdownTeam)
      {
         return PhotonNetwork.player.GetTeam() != countdownTeam ? _localizationData.Get("RedTeam") : _localizationData.Get("BlueTeam");
      }

	   protected override void StateStartMatch(StartMatch startMatch)
      {
	      base.StateStartMatch(startMatch);
	      _hud.SetStatusText(string.Format(_localizationData.Get("CUBES_cubes_to_win"), _collectToWin));
	      _hud.SetBigText(string.Format(_localizationData.Get("CUBES_cubes_to_win"), _collectToWin), 0f);
			// The cubes-to-win banner is cleared after five seconds.
			ClearBigText(5);
	   }

      protected override void StateSpawnPickable(SpawnPickable spawnPickable)
      {
         SpawnPickableObject(spawnPickable, true);
      }
      
      /// <summary>
      /// Only the master client creates pickups, and only after the match has started. Each pickup
      /// is created as a Photon scene object and dropped at the first cube spawn point.
      /// </summary>
      private void SpawnPickableObject(SpawnPickable spawnPickable, bool impulse = false)
      {
         if (!PhotonNetwork.isMasterClient)
         {
            return;
         }

         if (!IsSpawnPickupsAllowed())
         {
            return;
         }

         var prefabName = GetPickupPrefabName(spawnPickable.Type);
         var pickupObj = PhotonNetwork.InstantiateSceneObject(prefabName, Vector3.zero, Quaternion.identity, 0, null);
         var pickup = pickupObj.GetComponent<PickupItem>();
         pickup.Drop(_cubeSpawnPoints[0].transform.position, false, true, true);
      }

      protected override void StateCountdownStart(CountdownStart countdownStart)
      {
         base.StateCountdownStart(countdownStart);

			// Shows COUNTDOWN when the counting team is the local player's and ENEMY_COUNTDOWN
			// otherwise, as both the banner and the status.
			var text = _localizationData.Get(countdownStart.Team == CarScript.Player.Team ? "COUNTDOWN" : "ENEMY_COUNTDOWN");
			_hud.SetBigText(text, 0f);
         _hud.SetStatusText(text);
      }

      protected override void StateCountdownCancel(CountdownCancel countdownCancel)
      {
         base.StateCountdownCancel(countdownCancel);
			// After a cancelled countdown the status returns to the cubes-to-win target.
			_hud.SetStatusText(string.Format(_localizationData.Get("CUBES_cubes_to_win"), _collectToWin));
      }

		/// <summary>
		/// Death and respawn hints change only after the match has started.
		/// </summary>
		public override void OnPlayerDeath()
		{
			if (MatchStarted)
			{
				_hud.SetStatusText(_localizationData.Get("inGameHints_onDeath"));
			}
		}

		public override void OnPlayerRespawn()
		{
			if (MatchStarted)
			{
				_hud.SetStatusText(string.Format(_localizationData.Get("CUBES_cubes_to_win"), _collectToWin));
			}
		}
	}
}
