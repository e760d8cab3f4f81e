/*
 * Checks the intro scene and the TextManager language tables. The intro tests read the printed log
 * and the Text components. LoadScene.ranR picks the model sprite and description, timed log lines
 * show the sound and the blinking prompt, and messages load mainScene, quit or open the banner
 * link. TextManagerTests write small language files under Resources/Languages in the program's
 * folder. They then load those files and check the fallbacks and the values that span several
 * lines.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class IntroTests
    {
        /// <summary>
        /// Reads what the Text component holds now, not what was printed, so it also sees later
        /// changes such as a reloaded language.
        /// </summary>
        static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

        [Fact]
        public void IntroShowsOneModelWithItsDescriptionThenSoundThenBlinkingPrompt()
        {
            string log = Game.Play("intro", "wait 3.2");

            // ranR is chosen when the scene starts, so the sprite name and the description are
            // checked against whatever value it took, within 0..7.
            int model = LoadScene.ranR;
            Assert.InRange(model, 0, 7);
            Assert.Contains("PanelOruzje: Image.sprite Menu_Oruzja" + model + "\n", log);
            Assert.Equal(LoadScene.oruzja_opis[model, 0], Shown("Opis"));
            Assert.Contains("currentActivity: Call HideBanner(\"\")", log);
            // The sound plays at 1.00 s. The prompt's alpha then goes 1, 0.4, 1 at 1.50, 2.30 and
            // 3.10 s, 0.8 s apart, so the 3.2 s wait covers one full blink.
            Assert.Contains("1.00 LoadScene: AudioSource.Play Snd", log);
            Assert.Contains("1.50 continue: Text.color (1,1,1,1)", log);
            Assert.Contains("2.30 continue: Text.color (1,1,1,0.4)", log);
            Assert.Contains("3.10 continue: Text.color (1,1,1,1)", log);
        }

        [Fact]
        public void NewSceneLoadsMainSceneAndEscapeQuits()
        {
            // NewScene is sent to the LoadScene object. Once mainScene is loaded, LoadScene is
            // gone, and clicking otvarac there sets lockSC.locktrig.
            string log = Game.Play("intro", "wait 0.1", "send LoadScene NewScene", "click otvarac");
            Assert.Contains("Application: scene mainScene loaded", log);
            Assert.Null(GameObject.Find("LoadScene"));
            Assert.True(lockSC.locktrig);

            // A fresh Play restarts intro. The Escape key must end with Engine.Quit set, which is
            // what Application.Quit does.
            Game.Play("intro", "key Escape");
            Assert.True(Engine.Quit);
        }

        [Fact]
        public void LoadingTheLanguageRefreshesEveryLocalizedText()
        {
            Game.Play("intro", "wait 0.1");
            // The description is overwritten by hand so that the assertion passes only if
            // LoadLanguage writes it again.
            GameObject.Find("Opis").GetComponent<Text>().text = "stale";

            Assert.True(TextManager.LoadLanguage("local_en"));
            Assert.Equal(LoadScene.oruzja_opis[LoadScene.ranR, 0], Shown("Opis"));
        }

        [Fact]
        public void BannerOpensTheLinkOfTheBannerShown()
        {
            string log = Game.Play("intro", "send banner openHere");
            // OpenURL only prints, so the link is checked in the log.
            Assert.Contains("Application: OpenURL https://example.com/banner", log);
        }
    }

    public class TextManagerTests
    {
        /// <summary>
        /// Each test writes under its own language name, because Resources.Load keeps the first
        /// asset it found for a path for the whole run.
        /// </summary>
        static void Write(string language, string text) =>
            File.WriteAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/Languages", language + ".txt"), text);

        [Fact]
        public void MissingLanguageKeepsTheTableAndSetLanguageFallsBackToEnglish()
        {
            Game.Play("intro");
            // Format: a msgid line, then a msgstr line. An empty msgstr takes its value from the
            // lines after it, so key a maps to first.
            Write("local_one", "msgid \"a\"\nmsgstr \"\"\n\nfirst\n");
            Assert.True(TextManager.LoadLanguage("local_one"));
            // A missing file returns false and keeps the table loaded from local_one, so a still
            // gives first.
            Assert.False(TextManager.LoadLanguage("local_xx"));
            Assert.Equal("first", TextManager.GetText("a"));

            // A missing language falls back to English. There a is unknown and comes back as
            // itself, and WeaponInfo10 equals the first description.
            TextManager.GetInstance().SetLanguage("local_xx");
            Assert.Equal("a", TextManager.GetText("a"));
            Assert.Equal(LoadScene.oruzja_opis[0, 0], TextManager.GetText("WeaponInfo10"));
        }

        [Fact]
        public void UnknownOrEmptyKeysComeBackAsTheKeyAndValuesKeepTheirLines()
        {
            Game.Play("intro");
            // empty has nothing before the next msgid, so it comes back as its key. lines keeps
            // its inner blank line. last takes its inline msgstr, with no trailing newline.
            Write("local_rules", "msgid \"empty\"\nmsgstr \"\"\n\nmsgid \"lines\"\nmsgstr \"\"\n\nfirst\n\nthird\nmsgid \"last\"\nmsgstr \"end\"");
            Assert.True(TextManager.LoadLanguage("local_rules"));

            Assert.Equal("nothing", TextManager.GetText("nothing"));
            Assert.Equal("empty", TextManager.GetText("empty"));
            Assert.Equal("first\n\nthird", TextManager.GetText("lines"));
            Assert.Equal("end", TextManager.GetText("last"));
        }
    }
}
