/*
 * Builds the flare pistol scene: the camera and _init, an animated MasterParent with smoke, and a
 * body holding the hammer, barrel, trigger, the "cev" collider and a hidden gPart. It also adds a
 * bullet counter text and a draggable Shell flagged for the flare pistol.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>flarePistol: the barrel, the shell to drag onto "cev", the hammer and the trigger.</summary>
        static void FlarePistol()
        {
            Common();
            GameObject master = Obj("MasterParent", null, 0, 0, typeof(Animation));
            Obj("Smoke", master, 5, 1, typeof(ParticleSystem));
            GameObject body = Obj("body", master, 0, 0);
            Sound(Obj("Oroz", body, -2, 1, typeof(Animator), typeof(BoxCollider), typeof(orozS)), "Oroz");
            // barrelS plays this AudioSource each time it opens or closes.
            Sound(Obj("barrel", body, 2, 0.5f, typeof(Animator), typeof(BoxCollider), typeof(barrelS)), "barrel");
            Obj("cev", body, 0.5f, 0.5f, typeof(BoxCollider)).tag = "cev";
            Obj("gPart", body, 0.5f, 0.5f, typeof(SpriteRenderer)).GetComponent<Renderer>().enabled = false;
            Obj("eff_pucaj", body, 5, 1, typeof(ParticleSystem));
            Obj("Okidac", body, -1, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(triggerS));
            Obj("txt_bullets_num", null, 7, 4.5f, typeof(Text));
            Add<DragObject>(Obj("Shell", null, -6, -3, typeof(Animation), typeof(Animator), typeof(AudioSource),
                typeof(BoxCollider), typeof(SpriteRenderer))).FlarePistol = true;
        }
    }
}
