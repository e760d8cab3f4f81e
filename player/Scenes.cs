using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The scenes, one builder a scene, registered by name for Application.LoadLevel. A builder makes
    /// the objects that the scripts find or are given, with the inspector values a real scene would
    /// give; clips and sprites are blank placeholders named after their field.
    /// </summary>
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.Scenes["intro"] = Intro;
            Engine.Scenes["mainScene"] = () => Revolver(false);
            Engine.Scenes["colt"] = () => Revolver(true);
            Engine.Scenes["musket"] = Musket;
            Engine.Scenes["flarePistol"] = FlarePistol;
            Engine.Scenes["shotgun"] = () => Slide(false, false);
            Engine.Scenes["gatling"] = () => Slide(true, false);
            Engine.Scenes["lever"] = () => Slide(false, true);
        }

        /// <summary>The camera and "_init", which every scene has.</summary>
        static void Common()
        {
            GameObject cam = Obj("Main Camera", null, 0, 0, typeof(Camera));
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            Obj("_init", null, 0, 0, typeof(main_init), typeof(_initScript_globalVar));
        }

        static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0);
            foreach (Type type in components) Placeholders(go.AddComponent(type));
            return go;
        }

        static T Add<T>(GameObject go) where T : Component => (T)Placeholders(go.AddComponent<T>());

        /// <summary>Gives each AudioClip field of a script a blank clip named after the field.</summary>
        static Component Placeholders(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
            return c;
        }

        static AudioClip Clip(string name) => new AudioClip { name = name };

        static AudioSource Sound(GameObject go, string clip)
        {
            var source = go.AddComponent<AudioSource>();
            if (clip != null) source.clip = Clip(clip);
            return source;
        }

        /// <summary>LoadScene: the intro's models, description, sound and prompt; the banner.</summary>
        static void Intro()
        {
            Common();
            GameObject canvas = Obj("Canvas", null, 0, 0);
            Obj("Panel", canvas, 0, 0, typeof(Image));
            Obj("PanelOruzje", canvas, -3, 0, typeof(Image));
            GameObject opis = Obj("Opis", canvas, 3, 0, typeof(Text), typeof(tx_LOC));
            GameObject prompt = Obj("continue", canvas, 0, -4, typeof(Text));
            prompt.SetActive(false);
            GameObject banner = Obj("banner", canvas, 0, 4);
            Add<_banner>(banner).url = "https://example.com/banner";
            Add<_bannerURL>(banner);
            GameObject load = Obj("LoadScene", null, 0, 0);
            Sound(load, "Snd");
            var scene = Add<LoadScene>(load);
            scene.Snd = load;
            scene.Opis = opis;
            scene.continueGO = prompt;
            scene.Menu_Oruzja = new Sprite[8];
            for (int i = 0; i < 8; i++) scene.Menu_Oruzja[i] = new Sprite { name = "Menu_Oruzja" + i };
        }
    }
}
