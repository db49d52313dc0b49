/*
 * Adds a BattleScreenshotBehaviour to the camera's GameObject and forwards C, cwi, D and cwj to
 * its C, cwf, D and cwg; IsBusy and Capture alias C and cwi. C(byte[]) finds a GameObject by a
 * fixed name, takes its Game, writes the bytes to the path QM.C gives and reports that path.
 */
using System.IO;
using UnityEngine;

namespace A
{
    public sealed class HI
    {
        public HI(Game game, GameObject cameraObject, FastTexture background, FastTexture logo, FastTexture corner, TO font)
        {
            Camera camera = cameraObject.GetComponent<Camera>();
            this.screenshot = cameraObject.AddComponent<BattleScreenshotBehaviour>();
            this.screenshot.C(game, camera, background, logo, corner, font);
        }

        public bool C()
        {
            return this.screenshot.C();
        }

        public void cwi()
        {
            this.screenshot.cwf();
        }

        public bool D()
        {
            return this.screenshot.D();
        }

        public bool IsBusy()
        {
            return C();
        }

        public void Capture()
        {
            cwi();
        }

        public byte[] cwj()
        {
            return this.screenshot.cwg();
        }

        public void C(byte[] data)
        {
            GameObject gameObject = GameObject.Find(UQ.C(7963));
            Game game = gameObject.GetComponent<Game>();
            string path = QM.C(game);
            // On web player and Metro builds nothing is written, yet OnScreenshotSaved still
            // receives the path.
            if (!Platform.IsUnityWebPlayer && !Platform.IsUnityMetro)
            {
                File.WriteAllBytes(path, data);
            }
            Game.Wrappers.OnScreenshotSaved(path);
            if (Platform.IsUnityEditor)
            {
                Global.Log(UQ.C(30640) + path);
            }
        }

        protected readonly BattleScreenshotBehaviour screenshot;
    }
}
