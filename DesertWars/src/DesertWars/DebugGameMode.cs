/*
 * Sets up a single-player test range: the player's car is placed at a fixed spawn point, and
 * on-screen buttons place a motionless enemy car at one of several points. Start waits for the
 * ConnectAndJoinDebugScene component to report started. It then injects the dependencies and
 * spawns the player. OnGUI spawns a bot through the SpawnBot coroutine, and Update holds that bot
 * still and runs the timer. destructionTimer and startedShooting are shared: SpawnBot resets them,
 * Update advances them and OnGUI displays the timer.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using UnityEngine;
using UnityDI;
using System;
using System.Collections;
using TestPlugins.DesertWars.Protobuff;
using DraviBex.Serialization;
using Forge3D;
using DraviBex.Utils;
using EVP;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DraviBex.Localization;

namespace DesertWars
{
    /// <summary>
    /// Debug controller for spawning a target car and timing how long it takes to destroy it.
    /// </summary>
    public class DebugGameMode : MonoBehaviour
    {
        /// <summary>
        /// The [Dependency] fields stay null until BuildUp runs in Start, after the Photon join has
        /// finished.
        /// </summary>
        [Dependency]
        CarsModule _carsModule;

        [Dependency]
        Gui _gui;
        [Dependency]
        LocalizationData _localizationData;

        [Dependency]
        SpritesDatabase _spritesDatabase;

        [Dependency]
        DefinitionsContainer _definitionsContainer;

        [Dependency]
        NamesHolderRegistry _namesHolderRegistry;

        /// <summary>
        /// botStawnPoints has one GUI row per entry, and each row reads the button-name arrays at
        /// the same index. Both arrays hold 11 names, so at most 11 points can be assigned here.
        /// </summary>
        public Transform playerStawnPoint;
        public Transform[] botStawnPoints;

        string[] buttonNamesHor = new string[] { "Setup 1 --", "Setup 2 --", "Setup 3 --", "Setup 4 --", "Setup 5 --", "Setup 6 --", "Setup 7 --", "Setup 8 --", "Setup 9 --", "Setup 10 --", "Setup 11 --" };
        string[] buttonNamesVer = new string[] { "Setup 1 |", "Setup 2 |", "Setup 3 |", "Setup 4 |", "Setup 5 |", "Setup 6 |", "Setup 7 |", "Setup 8 |", "Setup 9 |", "Setup 10 |", "Setup 11 |" };

        int missionStepIndex = 0;
        int currentWaypointIndex = 0;

        string cubePrefabName = "pickable_barrel";

        GameObject carGo;
        GameObject botGo;

        string steerAxis = "Horizontal";
        string throttleAndBrakeAxis = "Vertical";

        /// <summary>
        /// Counts seconds from the player's first shot until the bot dies. Only SpawnBot resets it.
        /// </summary>
        float destructionTimer = 0;
        bool startedShooting = false;

        /// <summary>The label's black background, made on the first OnGUI and kept.</summary>
        Texture2D blackTex;

        [Header("Player")]
        public String PlayerCarUpgrade = "Sedan_0";
        public String PlayerWeaponUpgrade = "Vulcan_0";

        [Header("Bot")]
        public String BotCarUpgrade = "Sedan_0";
        public String BotWeaponUpgrade = "Vulcan_0";

        /// <summary>
        /// Runs before Start, so the game mode is already set when the scene's cars are spawned.
        /// </summary>
        private void Awake()
        {
            GameModePicker.GameMode = GameMode.DebugScene;
        }

        IEnumerator Start()
        {

            ConnectAndJoinDebugScene joiner = GetComponent<ConnectAndJoinDebugScene>();
            // Polls once per frame. Building up dependencies or allocating Photon view IDs before
            // the join completes would run without a connected player.
            while (!joiner.started)
            {
                yield return null;
            }

            ContainerHolder.Container.BuildUp(this);

            var gui = ContainerHolder.Container.Resolve<Gui>();
            var hud = gui.Show<HUD>(GuiScreenType.Background);
            hud.ClearHud();


            var skirmishPanel = hud.gameObject.FindInChildren("SkirmishPanel");
            skirmishPanel.SetActive(false);
            var grabPointsPanel = hud.gameObject.FindInChildren("GrabPointsPanel");
            grabPointsPanel.SetActive(false);
            var statisticButton = hud.gameObject.FindInChildren("StatisticButton");
            statisticButton.SetActive(false);

            // The part before the first underscore is the base id, so "Sedan_0" gives CarId
            // "Sedan". A value with no underscore is used whole.
            var carState = new CarState()
            {
                CarId = PlayerCarUpgrade.Split('_')[0],
                UpgradeId = PlayerCarUpgrade,
                MainWeaponId = PlayerWeaponUpgrade.Split('_')[0],
                MainWeaponUpgradeId = PlayerWeaponUpgrade
            };
            hud.SetStatusText(string.Empty);
            hud.SetTime(0);


            // The car gets a view ID from the local Photon player, so this client owns it.
            carGo = GameObject.Instantiate(UnityEngine.Resources.Load("Car")) as GameObject;
            var view = carGo.GetComponent<PhotonView>();
            view.ownerId = PhotonNetwork.player.ID;
            view.viewID = PhotonNetwork.AllocateViewID();
            var car = carGo.GetComponent<CarScript>();
            car.SpawnCar(carState, Team.TEAM_1, 0, false);

            var carRestore = carGo.GetComponent<CarRestoreScript>();
            // CarRestoreScript is switched off on the player's car.
            carRestore.enabled = false;

            carGo.transform.position = playerStawnPoint.position;
            carGo.transform.rotation = playerStawnPoint.rotation;

        }

        void Update()
        {

            // Velocities are zeroed every frame while a bot exists, so hits and collisions cannot
            // move the target.
            if (botGo != null)
            {
                botGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
                botGo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

                // Latches on the first frame the player's weapon controller reports shooting. The
                // flag stays true even if firing stops, so the timer keeps running.
                if (!startedShooting && carGo.GetComponentInChildren<F3DFXController>().IsShooting)
                {
                    startedShooting = true;
                }

                // Once the bot dies, the timer stops adding time and holds the kill time until the
                // next SpawnBot.
                if (startedShooting && botGo.GetComponent<Damageable>().isAlive)
                {
                    destructionTimer += Time.deltaTime;
                }
            }
        }


        /// <summary>
        /// Builds a solid texture of width*height pixels all set to col. For example, 2x2 gives 4
        /// black pixels, which then serve as the label's background.
        /// </summary>
        Texture2D MakeTex(int width, int height, Color col)
        {
            Color[] pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; ++i)
            {
                pixels[i] = col;
            }
            Texture2D result = new Texture2D(width, height);
            result.SetPixels(pixels);
            result.Apply();
            return result;
        }

        void OnGUI()
        {
            // The buttons reset the player's car, which Start spawns once the join has finished.
            if (carGo == null)
                return;

            for (int i = 0; i < botStawnPoints.Length; ++i)
            {
                GUILayout.BeginHorizontal();
                // This button keeps the spawn point's own rotation. It resets the player to its
                // spawn point and state with no motion, so every run starts the same way.
                if (GUILayout.Button(buttonNamesVer[i]))
                {
                    CarState carState = new CarState()
                    {
                        CarId = PlayerCarUpgrade.Split('_')[0],
                        UpgradeId = PlayerCarUpgrade,
                        MainWeaponId = PlayerWeaponUpgrade.Split('_')[0],
                        MainWeaponUpgradeId = PlayerWeaponUpgrade
                    };

                    CarScript car = carGo.GetComponent<CarScript>();
                    car.SpawnCar(carState, Team.TEAM_1, 0, false);
                    carGo.transform.position = playerStawnPoint.position;
                    carGo.transform.rotation = playerStawnPoint.rotation;
                    carGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    carGo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    StartCoroutine(SpawnBot(botStawnPoints[i].position, botStawnPoints[i].rotation));
                }
                if (GUILayout.Button(buttonNamesHor[i]))
                {
                    CarState carState = new CarState()
                    {
                        CarId = PlayerCarUpgrade.Split('_')[0],
                        UpgradeId = PlayerCarUpgrade,
                        MainWeaponId = PlayerWeaponUpgrade.Split('_')[0],
                        MainWeaponUpgradeId = PlayerWeaponUpgrade
                    };

                    CarScript car = carGo.GetComponent<CarScript>();
                    car.SpawnCar(carState, Team.TEAM_1, 0, false);
                    carGo.transform.position = playerStawnPoint.position;
                    carGo.transform.rotation = playerStawnPoint.rotation;
                    carGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    carGo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    // Multiplying on the right turns the bot 90 degrees about its own vertical
                    // axis, which presents its side to the player.
                    StartCoroutine(SpawnBot(botStawnPoints[i].position, botStawnPoints[i].rotation * Quaternion.AngleAxis(90, Vector3.up)));
                }
                GUILayout.EndHorizontal();
            }

            GUIStyle blackBg = new GUIStyle();
            if (blackTex == null)
                blackTex = MakeTex(2, 2, Color.black);
            blackBg.normal.background = blackTex;

            GUILayout.BeginHorizontal(blackBg);

            GUI.color = Color.green;
            GUIStyle labelStyle = new GUIStyle("label");
            labelStyle.fontSize = 30;
            GUILayout.Space(10);
            // Shows the timer to two decimals, so 3.456 is shown as "3.46". The color goes back to
            // white afterwards so later GUI is not tinted green.
            GUILayout.Label(destructionTimer.ToString("0.00"), labelStyle);
            GUI.color = Color.white;

            GUILayout.EndHorizontal();
        }


        IEnumerator SpawnBot(Vector3 position, Quaternion rotation)
        {
            // The old bot is destroyed and the timer and flag are cleared, so the next measurement
            // starts from zero.
            Destroy(botGo);
            destructionTimer = 0;
            startedShooting = false;

            botGo = GameObject.Instantiate(UnityEngine.Resources.Load("Car")) as GameObject;
            var view = botGo.GetComponent<PhotonView>();
            view.ownerId = PhotonNetwork.player.ID;
            view.viewID = PhotonNetwork.AllocateViewID();

            // The bot's unit id comes from its new view ID and is registered under the localized
            // "Enemy" name.
            _namesHolderRegistry.RegisterUnit(UnitIdUtils.GetUnitId(view.viewID), _localizationData.Get("Enemy"));

            var botCarState = new CarState()
            {
                CarId = BotCarUpgrade.Split('_')[0],
                UpgradeId = BotCarUpgrade,
                MainWeaponId = BotWeaponUpgrade.Split('_')[0],
                MainWeaponUpgradeId = BotWeaponUpgrade
            };

            var botCar = botGo.GetComponent<CarScript>();
            // The bot joins TEAM_2, the opposing team to the player's TEAM_1, and is the only
            // SpawnCar call here that passes true as its last argument.
            botCar.SpawnCar(botCarState, Team.TEAM_2, 0, true);
            botCar.transform.position = position;
            botCar.transform.rotation = rotation;

            var botBrain = botCar.GetComponent<BotBrain>();
            // Waits frame by frame until a BotBrain component is present on the car before
            // changing the bot's control components. Update keeps the car still during this wait.
            while (botBrain == null)
            {
                botBrain = botCar.GetComponent<BotBrain>();
                yield return null;
            }


            VehicleBotInput botInput = botGo.GetComponent<VehicleBotInput>();
            // Disabling bot input and zeroing throttle, brake and steering leaves the car with no
            // driving commands.
            botInput.enabled = false;

            VehicleController botController = botGo.GetComponent<EVP.VehicleController>();
            botController.throttleInput = 0;
            botController.brakeInput = 0;
            botController.steerInput = 0;

            var targetSelector = botCar.GetComponentInChildren<TargetSelector>();
            // TargetSelector and VehiclePath are disabled too, so the bot does not pick targets or
            // follow a path and remains a static target.
            targetSelector.enabled = false;
            var vehiclePath = botCar.GetComponentInChildren<VehiclePath>();
            vehiclePath.enabled = false;
        }

    }


}
