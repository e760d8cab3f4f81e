/*
 * Builds the musket scene: the camera and _init, an animated MasterParent holding Telo with
 * hammer, set trigger and trigger, the "cev" and "cap" colliders and the effects. Three drag
 * pieces go under "pieces", and toggle buttons for tips, rotation and sound are added last. The
 * trigger is handed the cap and ball pieces and their parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>musket: powder, ball and cap to drag, the ramrod, hammer, set trigger and trigger.</summary>
        static void Musket()
        {
            Common();
            GameObject master = Obj("MasterParent", null, 0, 0, typeof(Animation));
            // rifleRotate finds this object by the name "GameObject" and plays RifleUp or
            // RifleLevel on its Animator.
            Obj("GameObject", master, 0, 0, typeof(Animator));
            Obj("Smoke", master, 6, 1, typeof(ParticleSystem));
            GameObject telo = Obj("Telo", master, 0, 0);
            // Sound adds the AudioSource that orozFlint plays, with a blank clip named Oroz.
            Sound(Obj("Oroz", telo, -2, 0.8f, typeof(Animator), typeof(BoxCollider), typeof(orozFlint)), "Oroz");
            Sound(Obj("setTrigger", telo, -1, -1, typeof(Animator), typeof(BoxCollider), typeof(setTrigger)), "setTrigger");
            Obj("sipka", master, 2, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(sipkaFlint));
            Obj("cev", master, 6, 1, typeof(BoxCollider)).tag = "cev";
            Obj("cap", telo, -1.5f, 0.8f, typeof(BoxCollider)).tag = "cap";
            Obj("eff_pucaj", telo, 6, 1, typeof(ParticleSystem));
            Obj("eff_pucaj2", telo, -1.5f, 1, typeof(ParticleSystem));
            Obj("txt_bullets_num", null, 7, 4.5f, typeof(Text));

            GameObject pieces = Obj("pieces", null, -6, -3);
            GameObject help = Obj("HelpParent", null, 0, 2);
            // Each piece sits at local x 0, 1 or 2 under pieces and gets HelpParent as
            // GO_To_Transform; only Barut also gets an Animation.
            Add<DragBarut>(Piece("Barut", pieces, 0, typeof(Animation))).GO_To_Transform = help;
            var ball = Add<DragBall>(Piece("Zrno", pieces, 1));
            ball.GO_To_Transform = help;
            var cap = Add<DragCap>(Piece("Kapisla", pieces, 2));
            cap.GO_To_Transform = help;

            // The trigger has setTriggerBool turned on and is handed the cap and ball objects and
            // the pieces parent.
            var trigger = Add<triggerFlint>(Obj("Okidac", telo, -1.5f, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider)));
            trigger.setTriggerBool = true;
            trigger.Kapisla = cap.gameObject;
            trigger.MetakZrno = ball.gameObject;
            trigger.GO_To_Transform = pieces;

            // After triggerFlint, whose Start sets main_init.ShowTipsOnStart.
            Obj("tips", null, 7, 3, typeof(BoxCollider), typeof(showTips));
            Obj("rotate", null, 7, -4, typeof(BoxCollider), typeof(rifleRotate));
            Obj("sound", null, -7, 4, typeof(BoxCollider), typeof(SndChange));
        }

        /// <summary>A piece to drag into the musket.</summary>
        static GameObject Piece(string name, GameObject parent, float x, params System.Type[] more)
        {
            // Every piece gets a BoxCollider, which the press and drag actions require before they
            // act on it.
            GameObject go = Obj(name, parent, x, 0, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(SpriteRenderer));
            foreach (System.Type type in more) go.AddComponent(type);
            return go;
        }
    }
}
