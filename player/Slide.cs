/*
 * Builds the three slide-action scenes from one layout under a "gun" root. It adds the rel_button
 * slide with gizmoShotgun, the particles and sprites, the "cev" collider, the round counter, a
 * draggable Shell and a trigger whose script depends on the gun. With both flags false it is the
 * shotgun.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>shotgun, gatling and lever: one builder with the inspector flags of each gun. The
        /// slide "rel_button" racks from x 0 back to -2; shells go in by "Shell" onto "cev".</summary>
        static void Slide(bool gatling, bool lever)
        {
            Common();
            GameObject gun = Obj("gun", null, 0, 0, typeof(shakeRotate));
            var slide = Add<gizmoShotgun>(Obj("rel_button", gun, 0, 0, typeof(Animator), typeof(Animation), typeof(AudioSource), typeof(BoxCollider)));
            // sacmara and Transp are true only for the shotgun; only the lever gun gets
            // maxRotation 40 and the LoadingGate1 animator.
            slide.sacmara = !gatling && !lever;
            slide.Transp = slide.sacmara;
            slide.gatling = gatling;
            slide.leverAction = lever;
            slide.XlockMin = 0;
            // mguntrigger reads XlockMax to park rel_button at (-2, 0, 0) after the last round,
            // finding it by that name.
            slide.XlockMax = -2;
            slide.maxRotation = lever ? 40 : 0;
            slide.objToDrag = Obj("ruckica", gun, 0, -1);
            slide.metakCev = Obj("metakCev", gun, 1, 0.3f, typeof(SpriteRenderer));

            Obj("Meci", gun, 1, 1, typeof(ParticleSystem));
            // mguntrigger finds "Caure" by name and emits one particle from it per shot.
            Obj("Caure", gun, 1, 1, typeof(ParticleSystem));
            Obj("SmokeC", gun, 1, 1, typeof(ParticleSystem));
            Obj("Caura", gun, 1, 0.3f, typeof(SpriteRenderer));
            // MetakT1 to MetakT4 land at x 2.5, 3, 3.5 and 4.
            for (int i = 1; i <= 4; i++) Obj("MetakT" + i, gun, 2 + 0.5f * i, -0.5f, typeof(SpriteRenderer));
            // Both triggers find eff_pucaj through their parent, so it and "Okidac" must stay
            // children of gun.
            Obj("eff_pucaj", gun, 5, 0, typeof(ParticleSystem));
            Obj("cev", gun, 2, -0.5f, typeof(BoxCollider)).tag = "cev";
            // Both triggers find "gui_bullets" by name and call dec_bulets on its bulletsNo.
            Obj("gui_bullets", null, 7, 4.5f, typeof(Text), typeof(bulletsNo));
            if (lever) Obj("LoadingGate1", gun, 2, -0.5f, typeof(Animator));
            Add<DragObject>(Obj("Shell", null, -6, -3, typeof(Animation), typeof(Animator), typeof(AudioSource),
                typeof(BoxCollider), typeof(SpriteRenderer))).leverAction = lever;

            GameObject trigger = Obj("Okidac", gun, -1, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            if (gatling) Add<mguntrigger>(trigger);
            else Add<shotguntrigger>(trigger);
            Add<gunstock>(Obj("Drska_Levo", gun, -4, 0, typeof(Animation), typeof(AudioSource), typeof(BoxCollider))).m203 = true;
        }
    }
}
