using UnityEngine;

namespace Example
{
    /// <summary>The player rig of a scene: the player and what its scripts need from the scene.</summary>
    public static class Player
    {
        /// <summary>
        /// Makes the player (tag Player) standing with its feet at (x, y) (its body centre is
        /// 1 above) with the scene objects its scripts use: the camera "Main Camera" and the
        /// "PlayerHUD" (hpContainer, blood, currentAmmo, maxAmmo, activeItemBar). Call it inside
        /// a scene build, after Game.Boot made the managers. Children of the player: sprite,
        /// triggerTop, triggerBot, triggerLeft, triggerRight, arm (child(0) crossHair, child(1) the weapon).
        /// </summary>
        public static GameObject Create(float x, float y)
        {
            gameManager gm = Assets.gm;
            GameObject hud = Make.Ui("PlayerHUD");
            GameObject player = Make.Go("Player", null, x, y + 1);
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>();
            Make.Box(player, 1, 2);

            GameObject sprite = Make.Go("sprite", player.transform);
            Make.Sprite(sprite);
            var controller = player.AddComponent<playercontroller>();
            controller.myGameManager = gm;
            controller.animator = sprite.AddComponent<Animator>();
            // The probes: the feet reach 0.1 below the body, the sides stop 0.5 above the feet, so
            // a landing (at most 0.4 deep at full fall speed) never touches a side probe. A side
            // probe reaches 0.4 in, more than a step of the fastest run, so a wall it stops never
            // gets under the head or feet probes (0.2 to each side).
            controller.triggerBot = Make.Probe<playerTrigger>("triggerBot", player.transform, 0, -1, 0.4f, 0.2f);
            controller.triggerTop = Make.Probe<playerTrigger>("triggerTop", player.transform, 0, 1, 0.4f, 0.2f);
            controller.triggerLeft = Make.Probe<playerTrigger>("triggerLeft", player.transform, -0.4f, 0.2f, 0.4f, 1.4f);
            controller.triggerRight = Make.Probe<playerTrigger>("triggerRight", player.transform, 0.4f, 0.2f, 0.4f, 1.4f);

            var direction = player.AddComponent<playerdirection>();
            direction.myGameManager = gm;
            direction.sprite = sprite;

            GameObject arm = Make.Go("arm", player.transform, 0, 0.3f);
            Make.Sprite(arm);
            arm.AddComponent<playerArm>().myGameManager = gm;
            GameObject crossHair = Make.Go("crossHair", arm.transform, 5, 0);
            var pad = crossHair.AddComponent<gamepadCrossHair>();
            pad.myGameManager = gm;
            pad.container = Make.Go("container", crossHair.transform);
            pad.crosshair = Make.Go("crosshair", pad.container.transform);
            Make.Sprite(pad.crosshair);
            pad.reloading = Make.Go("reloading", pad.container.transform);
            Make.Sprite(pad.reloading);
            Make.Go("weaponSlot", arm.transform);

            var hp = player.AddComponent<playerHP>();
            hp.myGameManager = gm;
            hp.hpcontainer = Make.Ui("hpContainer", hud.transform, -900, 500);
            hp.hpbar = HpBar;
            hp.blood = Make.Ui("blood", hud.transform);
            hp.blood.AddComponent<CanvasGroup>().alpha = 0;

            var gun = player.AddComponent<shoot>();
            gun.myGameManager = gm;
            gun.fireArm = arm;
            gun.bullet = PlayerWeapons.Bullet;
            gun.muzzleFlash = PlayerWeapons.MuzzleFlash;
            gun.currentAmmoUI = AmmoText("currentAmmo", hud, 800);
            gun.maxAmmoUI = AmmoText("maxAmmo", hud, 880);

            GameObject bar = Make.Image("activeItemBar", hud.transform).gameObject;
            bar.transform.localPosition = new Vector3(-750, 450, 0);
            bar.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 6);
            bar.AddComponent<activeItemBar>().myGameManager = gm;
            Make.Image("bar", bar.transform).GetComponent<RectTransform>().sizeDelta = new Vector2(0, 6);
            var item = player.AddComponent<activateItem>();
            item.myGameManager = gm;
            item.activeBar = bar;

            GameObject camera = Make.Go("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(x, y + 4, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<cameraFOV>().myGameManager = gm;
            var follow = camera.AddComponent<cameraMovement>();
            follow.myGameManager = gm;
            follow.player = player;
            return player;
        }

        static GameObject AmmoText(string name, GameObject hud, float x)
        {
            GameObject text = Make.Text(name, hud.transform).gameObject;
            text.transform.localPosition = new Vector3(x, -500, 0);
            text.AddComponent<UIColor>().myGameManager = Assets.gm;
            return text;
        }

        /// <summary>One HP bar segment: child(0) the lost part on top, child(1) the remaining part.</summary>
        static GameObject HpBar => Assets.Cached("player.hpbar", () =>
        {
            GameObject go = Assets.Prefab("hpbar");
            go.AddComponent<RectTransform>();
            // A segment is 25 x 40, the size setUIHP writes; a full one keeps its "bottom" at that.
            Make.Image("top", go.transform).GetComponent<RectTransform>().sizeDelta = new Vector2(25, 40);
            Make.Image("bottom", go.transform).GetComponent<RectTransform>().sizeDelta = new Vector2(25, 40);
            return go;
        });
    }
}
