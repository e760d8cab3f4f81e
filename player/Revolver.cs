/*
 * Builds the revolver scene on a "revolver" root with guncontrol, holding the cylinder, lock,
 * hammer, trigger, effects, shells and clips. Loader buttons, drag loaders and the ejector sit
 * apart as root objects. The colt flag changes only the lock's mode and the hammer's Colt field.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>mainScene: the revolver, with its rotating lock, loaders, ejector and effects; colt: the same
        /// with the Colt lock and hammer.</summary>
        static void Revolver(bool colt)
        {
            Common();
            GameObject revolver = Obj("revolver", null, 0, 0, typeof(guncontrol));
            GameObject gun = Obj("gun", revolver, 0, 0, typeof(Animator), typeof(gunshake), typeof(SW_629_eff), typeof(shakeRotate));
            Obj("eff_pucaj", revolver, 4, 1, typeof(ParticleSystem));
            Obj("EmptObj", null, 0, 3);
            Obj("swipe", null, 0, 0, typeof(_swipe));

            GameObject chamber = Obj("chamber", revolver, 0, 0.5f, typeof(Animator), typeof(BoxCollider));
            // Sound adds a new AudioSource on each call, so chamber ends with three sources, one
            // clip each, and each field holds its own source.
            var cylinder = Add<chamber3d>(chamber);
            cylinder.BurenceZat = Sound(chamber, "BurenceZat");
            cylinder.Spin1 = Sound(chamber, "Spin1");
            cylinder.Spin2 = Sound(chamber, "Spin2");

            GameObject otvarac = Obj("otvarac", revolver, -1, 0.5f, typeof(Animator), typeof(BoxCollider));
            var lockScript = Add<lockSC>(otvarac);
            // Exactly one lock mode is on: rotating for mainScene, Colt for colt.
            lockScript.lockRotate = !colt;
            lockScript.lockColt = colt;
            lockScript.chamberObj = chamber;
            lockScript.BurenceOtv = Sound(otvarac, "BurenceOtv");
            lockScript.BurenceZat = Sound(otvarac, "BurenceZat");
            lockScript.helpPosition = new Vector2(-1, 1);

            GameObject oroz = Obj("Oroz", revolver, -2, 1.5f, typeof(Animator), typeof(BoxCollider));
            var hammer = Add<backtriger>(oroz);
            hammer.Colt = colt;
            hammer.BTrigerAudio = Sound(oroz, "BTrigerAudio");
            hammer.BTrigerAudioRel = Sound(oroz, "BTrigerAudioRel");

            GameObject okidac = Obj("okidac", revolver, -1.5f, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            Add<trigerscript>(okidac);

            // Indicator starts with its renderer off.
            Obj("Indicator", null, 6, 3, typeof(SpriteRenderer), typeof(BoxCollider), typeof(Spinning)).GetComponent<Renderer>().enabled = false;
            // The metakload button at -6, -3 is given the "metak" object under revolver, and the
            // moon button below pairs the same way with "moonclip".
            Add<metakload>(Obj("metakload", null, -6, -3, typeof(SpriteRenderer), typeof(BoxCollider))).metakobj =
                Obj("metak", revolver, 0, 0, typeof(Animator), typeof(SpriteRenderer));
            Add<moon>(Obj("moon", null, -4, -3, typeof(SpriteRenderer), typeof(BoxCollider))).moonobj =
                Obj("moonclip", revolver, 0, 0, typeof(Animator), typeof(SpriteRenderer));

            Obj("metakdummy", revolver, 0, 0, typeof(Animation));
            Obj("Clip moon_0", revolver, 0, 0, typeof(Animation));
            Obj("cev", revolver, 0.5f, 0.5f, typeof(BoxCollider)).tag = "cev";
            // The two drag loaders sit just below their buttons at y -4.5, one flagged single and
            // one moon.
            Loader("DragSingle", -6, -4.5f).single = true;
            Loader("DragMoon", -4, -4.5f).moon = true;

            // The ejector keeps the AudioSource from its component list, and each of its two clips
            // gets its own child object and source.
            GameObject ejector = Obj("gunempty", null, 6, -3, typeof(AudioSource), typeof(BoxCollider));
            var eject = Add<gunempty>(ejector);
            eject.Prazni = Sound(Obj("Prazni", ejector, 0, 0), "Prazni");
            eject.NijeSpusten = Sound(Obj("NijeSpusten", ejector, 0, 0), "NijeSpusten");
            eject.gunobj = gun;
            eject.emptyobj = Obj("shells", revolver, 0, 0, typeof(Animator));

            // The flash, both flash sprites and the smoke all sit at 4, 1, the same point as
            // eff_pucaj.
            var flash = Add<gunflash>(Obj("gunflash", revolver, 4, 1, typeof(SpriteRenderer)));
            flash.flash1 = Obj("flash1", revolver, 4, 1, typeof(SpriteRenderer));
            flash.flash2 = Obj("flash2", revolver, 4, 1, typeof(SpriteRenderer));
            flash.animeSmoke = Obj("smoke", revolver, 4, 1, typeof(Animator));
        }

        /// <summary>A round or a moon clip to drag into the open cylinder.</summary>
        static DragObjRev Loader(string name, float x, float y)
        {
            GameObject go = Obj(name, null, x, y, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(SpriteRenderer));
            var loader = Add<DragObjRev>(go);
            // initialPosition repeats the placement, as with DragSingle at (-6, -4.5); with no
            // parent, the local position is the position.
            loader.initialPosition = new Vector2(x, y);
            loader.toScalePos = 1;
            return loader;
        }
    }
}
