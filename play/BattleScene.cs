// The battle scene "Map_5" (LaunchManager loads it for every lava room) and the prefabs the battle loads by
// name: the heroes, the player's controls, the head bar, the death panel and the pooled effects.
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static class BattleScene
    {
        public const string Map = "Map_5";
        public const int PlayerLayer = 12;
        public const int WallLayer = 10;
        /// <summary>Tiles of the lava floor: a hexagon of rows 5..9..5 (61, one per character of a drop plan).</summary>
        static readonly int[] RowLengths = { 5, 6, 7, 8, 9, 8, 7, 6, 5 };
        const float TileSize = 3f;
        /// <summary>The tiles the ten seats start on: safe in the first two drop plans, and each falls by the last one.</summary>
        static readonly int[] SpawnTiles = { 26, 34, 44, 43, 49, 52, 55, 60, 32, 46 };

        public static void Register()
        {
            LayerMask.SetLayerName(PlayerLayer, "Player");
            LayerMask.SetLayerName(WallLayer, "Wall");
            SceneBuilder.Counts["MyGameMgr_Extensions_Normal.rankItemList"] = 12;
            UnityEngine.SceneManagement.SceneManager.RegisterScene(Map, Build);
            RegisterPrefabs();
        }

        public static void Build()
        {
            Host.BuildScene(() => BuildBattle(null, typeof(MyGameMgr_Extensions_Normal)));
        }

        /// <summary>The battle's objects: the HUD canvas with the scene extensions and the floor, the camera, the
        /// game manager and the room data; under root when given (the tutorial's GuidePlane prefab).</summary>
        static void BuildBattle(Transform root, System.Type extension)
        {
            GameObject canvas = Root("BattleCanvas", root);
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();

            GameObject camera = Root("Main Camera", root);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<FollowTarget>();

            GameObject ext = new GameObject("Extensions");
            ext.transform.SetParent(canvas.transform, false);
            MyGameMgr_Extensions_Normal normal = (MyGameMgr_Extensions_Normal)SceneBuilder.Fill(ext, extension);
            normal.rankPanelSwitchBtn.AddComponent<RectTransform>();
            normal.WndReborn.gameObject.SetActive(false);
            SceneBuilder.Fill(ext, typeof(MyGameMgr_Extensions_Hud));
            WarLockScene scene = ext.AddComponent<WarLockScene>();
            BuildFloor(scene, normal, root);
            BuildSceneItems(root);

            GameObject mgr = Root("GameManager", root);
            mgr.AddComponent<PhotonView>();
            MyGameManager game = mgr.AddComponent<MyGameManager>();
            game.playerPrefabList = new List<GameObject>();
            for (int i = 1; i <= 40; i++) game.playerPrefabList.Add(Resources.Load<GameObject>("Hero_" + i));
            game.deathPanelPrefab = Resources.Load<GameObject>("DeathPanel");
            SceneBuilder.Fill(mgr, typeof(MyGameManager));
            game.Canvas_T.SetParent(canvas.transform, false);
            game.countDownText.gameObject.AddComponent<EasyTween>();
            game.countDownText.gameObject.SetActive(false);
            game.HandGuide.SetActive(false);
            game.FinishObj.SetActive(false);
            game.Obj_SettingPanel.SetActive(false);

            GameObject room = Root("RoomDataManager", root);
            room.AddComponent<PhotonView>();
            RoomDataManager data = room.AddComponent<RoomDataManager>();
            data.textStyle = new GUIStyle();
            data.deathMsgStyle = new GUIStyle();
        }

        static GameObject Root(string name, Transform root)
        {
            GameObject go = new GameObject(name);
            if (root != null) go.transform.SetParent(root, false);
            return go;
        }

        /// <summary>The 61 tiles (each a LavaGround with its sinking cube and its cap), the lava under them, the
        /// kill line below, a bubble per tile, and the ten spawn points on their tiles.</summary>
        static void BuildFloor(WarLockScene scene, MyGameMgr_Extensions_Normal normal, Transform root)
        {
            GameObject floor = Root("Floor", root);
            scene.DropAreaList = new List<LavaGround>();
            scene.Bubbles = new List<Transform>();
            int id = 0;
            for (int row = 0; row < RowLengths.Length; row++)
            {
                for (int col = 0; col < RowLengths[row]; col++, id++)
                {
                    Vector3 pos = new Vector3((col - (RowLengths[row] - 1) * 0.5f) * TileSize, GameMode_WarlockBattle.NormalHeight, (4 - row) * TileSize * 0.866f);
                    GameObject tile = new GameObject("Tile_" + id);
                    tile.transform.SetParent(floor.transform, false);
                    tile.transform.position = pos;
                    GameObject body = new GameObject("Body");
                    body.transform.SetParent(tile.transform, false);
                    body.transform.localScale = new Vector3(TileSize, 12f, TileSize);
                    body.layer = WallLayer;
                    body.AddComponent<BoxCollider>();
                    LavaGround ground = (LavaGround)SceneBuilder.Fill(tile, typeof(LavaGround));
                    ground.AreaId = id;
                    ground.FxGround.SetActive(false);
                    ground.RedGround.SetActive(false);
                    ground.objTran.transform.localPosition = new Vector3(0f, 6f, 0f);
                    tile.AddComponent<LavaCubeSystem>();
                    body.AddComponent<LavaCap>().Ground = ground;
                    scene.DropAreaList.Add(ground);
                    GameObject bubble = new GameObject("Bubble_" + id);
                    bubble.transform.SetParent(floor.transform, false);
                    bubble.transform.position = new Vector3(pos.x, -1f, pos.z);
                    bubble.SetActive(false);
                    scene.Bubbles.Add(bubble.transform);
                }
            }
            GameObject lava = Root("Lava", root);
            lava.transform.position = new Vector3(0f, -1.75f, 0f);
            lava.transform.localScale = new Vector3(60f, 2.5f, 60f);
            lava.AddComponent<BoxCollider>().isTrigger = true;
            scene.Lava = lava.AddComponent<LavaSystem>();
            GameObject deadLine = Root("LavaDeadLine", root);
            deadLine.transform.position = new Vector3(0f, -6f, 0f);
            deadLine.transform.localScale = new Vector3(200f, 4f, 200f);
            deadLine.AddComponent<BoxCollider>().isTrigger = true;
            deadLine.AddComponent<LavaDeadLine>();

            normal.rebornPosTransList = new List<Transform>();
            for (int i = 0; i < SpawnTiles.Length; i++)
            {
                Transform spawn = Root("Reborn_" + i, root).transform;
                Vector3 tile = scene.DropAreaList[SpawnTiles[i]].transform.position;
                spawn.position = new Vector3(tile.x, 1.1f, tile.z);
                spawn.rotation = Quaternion.LookRotation(new Vector3(-tile.x, 0f, -tile.z + 0.01f));
                normal.rebornPosTransList.Add(spawn);
            }
        }

        /// <summary>One of each scene item in a row on the floor's south tiles, by their south edge, each with its own
        /// key: the towers and the trap are triggers a hero stands in, the box is solid on layer 13, which the skills
        /// check; each hitting part sits in the part that fires it (the flame and the trap's jet reach 10 north over
        /// the floor, the ice needle flies north). A thunder zone on a tile north of the row; a portal on the middle tile.</summary>
        static void BuildSceneItems(Transform root)
        {
            System.Type[] items = { typeof(SceneItem_Dark), typeof(SceneItem_Fire), typeof(SceneItem_FireAuto), typeof(SceneItem_Ice), typeof(SceneItem_HitBox) };
            SceneItemSystemBase[] built = new SceneItemSystemBase[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                GameObject go = Root(items[i].Name, root);
                go.transform.position = new Vector3(-6f + i * 3f, 1.1f, -11.4f);
                go.AddComponent<BoxCollider>().isTrigger = items[i] != typeof(SceneItem_HitBox);
                built[i] = (SceneItemSystemBase)SceneBuilder.Fill(go, items[i]);
                built[i].sceneItemData.SceneItemKey = i + 1;
            }
            ((SceneItem_Dark)built[0]).autoActive_T.gameObject.SetActive(false);
            Transform flame = ((SceneItem_Fire)built[1]).weaponActive_T, jet = ((SceneItem_FireAuto)built[2]).autoActive_T;
            HitPart(built[1].SI_Trigger, flame, new Vector3(2f, 2f, 10f));
            HitPart(built[2].SI_Trigger, jet, new Vector3(2f, 2f, 10f));
            flame.gameObject.SetActive(false);
            jet.gameObject.SetActive(false);
            built[2].sceneItemData.sceneItemCD = 8f;
            HitPart(built[3].SI_Trigger, ((SceneItem_Ice)built[3]).autoFly_T, new Vector3(1.5f, 2f, 1.5f));
            ((SceneItem_Ice)built[3]).active_T.gameObject.SetActive(false);
            built[4].gameObject.layer = 13;
            GameObject thunder = Root("ItemTrigger_Thunder", root);
            thunder.transform.position = new Vector3(4.5f, 1.1f, -7.79f);
            thunder.transform.localScale = new Vector3(3f, 2f, 3f);
            thunder.AddComponent<BoxCollider>().isTrigger = true;
            thunder.AddComponent<ItemTrigger_Thunder>();
            GameObject portal = Root("Chronosphere", root);
            portal.transform.position = new Vector3(0f, 1.1f, 0f);
            portal.AddComponent<BoxCollider>().isTrigger = true;
            ChronosphereSystem chronosphere = (ChronosphereSystem)SceneBuilder.Fill(portal, typeof(ChronosphereSystem));
            chronosphere.targetPosList = new List<Transform> { Root("ChronosphereTarget", root).transform };
            chronosphere.targetPosList[0].position = new Vector3(6f, 1.1f, 0f);
        }

        /// <summary>The hitting part of a scene item moved into the part that fires it: a trigger box of the size, reaching forward.</summary>
        static void HitPart(SceneItemTrigger hit, Transform part, Vector3 size)
        {
            hit.transform.SetParent(part, false);
            hit.transform.localPosition = new Vector3(0f, 0f, size.z * 0.5f);
            hit.transform.localScale = size;
            hit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }

        static void RegisterPrefabs()
        {
            for (int i = 1; i <= 40; i++)
            {
                string name = "Hero_" + i;
                Resources.RegisterPrefab(name, () => BuildHero(name));
            }
            Resources.RegisterPrefab("PlayerJoyStick", () =>
            {
                GameObject go = new GameObject("PlayerJoyStick");
                go.AddComponent<RectTransform>();
                go.AddComponent<Canvas>();
                go.AddComponent<GraphicRaycaster>();
                SceneBuilder.Fill(go, typeof(PlayerButtonEventReg));
                return go;
            });
            Effect("TombstoneCom", typeof(TombstoneCom), false);
            Effect("Ghost_trail", typeof(GhostTrail), false);
            Effect("2003_1", typeof(SpeedDownArea), false);
            Effect("Sheep", typeof(SheepLogic), false);
            Effect("Buff_Hp", typeof(BuffSystem), true);
            Effect("Buff_attack", typeof(BuffSystem), true);
            Effect("Buff_Speed", typeof(BuffSystem), true);
            // the slowing ground covers its tile
            Resources.RegisterPrefab("ZX_Skill/NewEffect/DeBuffGround", () =>
            {
                GameObject go = Pooled("DeBuffGround", typeof(DownSpeedSystem), true);
                go.GetComponent<SphereCollider>().radius = 1.5f;
                return go;
            });
            Resources.RegisterPrefab("Pool/Weapon/" + WeaponPoolType.SKILL_THUNDER_PUNISH, () => Pooled("" + WeaponPoolType.SKILL_THUNDER_PUNISH, typeof(SceneItemTrigger), true));
            for (BuildingPoolType t = BuildingPoolType.BEAN_1; t < BuildingPoolType.EXPAdd; t++)
            {
                string bean = "Pool/Building/" + t;
                Resources.RegisterPrefab(bean, () => Pooled(bean, typeof(BeanSystem), true));
            }
            Resources.RegisterPrefab("Pool/Building/EXPAdd", () => Pooled("EXPAdd", typeof(OnDestory), false));
            Resources.RegisterPrefab(LaunchManager.GuidePlanePrefab, () =>
            {
                GameObject plane = new GameObject(LaunchManager.GuidePlanePrefab);
                BuildBattle(plane.transform, typeof(MyGameMgr_Extensions_LavaGuide));
                return plane;
            });
            Resources.RegisterPrefab("UI/HpUIItem", () => SceneBuilder.Fill(new GameObject("HpUIItem"), typeof(HpUIItem)).gameObject);
            Resources.RegisterPrefab("DeathPanel", () => SceneBuilder.Fill(new GameObject("DeathPanel"), typeof(DeathPanel)).gameObject);
            // the mech armour of the boss ball (PlayerCtrl.RPC_SuperEvolve): its view, its animator and shot point
            Resources.RegisterPrefab("Robot_001", () =>
            {
                GameObject go = new GameObject("Robot_001");
                go.AddComponent<PhotonView>();
                return SceneBuilder.Fill(go, typeof(RobotComponent)).gameObject;
            });
            Resources.RegisterPrefab("Canvas_RebornCountDown", () =>
            {
                // MyGameManager.ShowRebornCountDown: the short text shows the seconds, the longer one gets the label
                GameObject go = new GameObject("Canvas_RebornCountDown");
                go.AddComponent<Canvas>();
                Root("txtLabel", go.transform).AddComponent<Text>().text = "Reviving";
                Root("txtNum", go.transform).AddComponent<Text>().text = "3";
                return go;
            });
        }

        /// <summary>A pooled effect GamePool finds first under "ZX_Skill/NewEffect/", carrying the component its user reads.</summary>
        static void Effect(string name, System.Type component, bool trigger)
        {
            Resources.RegisterPrefab("ZX_Skill/NewEffect/" + name, () => Pooled(name, component, trigger));
        }

        static GameObject Pooled(string name, System.Type component, bool trigger)
        {
            GameObject go = new GameObject(name);
            if (trigger) go.AddComponent<SphereCollider>().isTrigger = true;
            SceneBuilder.Fill(go, component);
            return go;
        }

        /// <summary>A hero: PhotonView, CharacterController and body collider on the Player layer, the model with
        /// its Animator (and its own view), and every serialized part of PlayerCtrl filled.</summary>
        static GameObject BuildHero(string name)
        {
            GameObject go = new GameObject(name);
            go.tag = "Player";
            go.layer = PlayerLayer;
            go.AddComponent<PhotonView>();
            CharacterController controller = go.AddComponent<CharacterController>();
            go.AddComponent<Rigidbody>();
            GameObject model = new GameObject("Model");
            model.tag = "CharacterAni";
            model.transform.SetParent(go.transform, false);
            model.AddComponent<Animator>();
            model.AddComponent<PhotonView>();
            PlayerCtrl pc = go.AddComponent<PlayerCtrl>();
            pc.characterController = controller;
            pc.characterAni = model.GetComponent<Animator>();
            pc.PlayerJoyStickPrefab = Resources.Load<GameObject>("PlayerJoyStick");
            pc.AimAtTarget_T = new GameObject("AimAtTarget").transform;
            pc.AimAtTarget_T.SetParent(go.transform, false);
            // the model holds the effect mount and the shot point, as ResumeCharacter finds them after an armour or the sheep
            pc.effectObjInPlayerAni = new GameObject("effectStay");
            pc.effectObjInPlayerAni.transform.SetParent(model.transform, false);
            pc.bulletShotPoint_T = new GameObject("bulletShotPoint").transform;
            pc.bulletShotPoint_T.SetParent(model.transform, false);
            SceneBuilder.Fill(go, typeof(PlayerCtrl));
            pc.beanCollector.gameObject.layer = PlayerLayer;
            return go;
        }
    }
}
