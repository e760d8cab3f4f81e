/*
 * Tests the musket's loading order, its firing and its sound themes. Flags reads six static flags
 * in loading order, so a single array shows how far loading got. A step tried out of order is
 * refused with PatronOff or Reject, plus a HelpMe hint while tips are on. A full shot clears all
 * six flags. A cap alone only snaps, without recoil. The chosen sound theme decides which shot
 * sound plays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MusketTests
    {
        /// <summary>
        /// Every loading step in order: rotate, powder with a 5.1 s wait, ball, rotate again, ram
        /// with sipka, the first Oroz click, the cap, then the second Oroz click. It stops before
        /// setTrigger, so each test chooses when to set it.
        /// </summary>
        static readonly string[] Loaded = { "click rotate", "drag Barut cev", "wait 5.1", "drag Zrno cev", "wait 1.1", "click rotate",
            "click sipka", "wait 1.1", "click Oroz", "drag Kapisla cap", "wait 1.5", "click Oroz" };

        /// <summary>
        /// The order matches the loading steps: powder, ball, rod, cap, cock, set.
        /// </summary>
        static bool[] Flags() => new[] { DragBarut.powdered, DragBall.zrnoIn, sipkaFlint.rodRammed, DragCap.capOn, orozFlint.cocked, setTrigger.isSet };

        [Fact]
        public void LoadingStepsGoInOrder()
        {
            // Powder is accepted once rotate has been clicked, and powdered is checked after the
            // 5.1 s wait.
            Game.Play("musket", "click rotate", "drag Barut cev", "wait 5.1");
            Assert.True(rifleRotate.musketRot);
            Assert.True(DragBarut.powdered);
            string log = Game.Then("drag Zrno cev", "wait 1.1", "click rotate", "click sipka", "wait 1.1");
            Assert.Contains("txt_bullets_num: Text \"1/1\"", log);
            Assert.True(sipkaFlint.rodRammed);
            // The first Oroz click only half-cocks. After the cap, the second click clears
            // halfCocked, and with setTrigger clicked all six flags read true.
            Game.Then("click Oroz");
            Assert.True(orozFlint.halfCocked);
            Game.Then("drag Kapisla cap", "wait 1.5", "click Oroz", "click setTrigger");
            Assert.False(orozFlint.halfCocked);
            Assert.Equal(new[] { true, true, true, true, true, true }, Flags());
        }

        [Fact]
        public void OutOfOrderStepsAreRefusedWithAHintUnlessTipsAreOff()
        {
            // Each step tried without the one before it is refused. The draggables play PatronOff,
            // sipka plays Reject, a HelpMe clone appears, and no flag changes.
            string log = Game.Play("musket", "drag Zrno cev", "wait 1", "drag Barut cev", "wait 1", "click sipka", "drag Kapisla cap", "wait 1");
            Assert.Equal(new[] { false, false, false, false, false, false }, Flags());
            Assert.Contains("Zrno: AudioSource.PlayOneShot PatronOff", log);
            Assert.Contains("Barut: AudioSource.PlayOneShot PatronOff", log);
            Assert.Contains("sipka: AudioSource.PlayOneShot Reject", log);
            Assert.Contains("Kapisla: AudioSource.PlayOneShot PatronOff", log);
            Assert.Contains("HelpMe(Clone): Instantiate", log);

            // Here the second rotate click is left out before sipka, so ramming is rejected again
            // and rodRammed stays false.
            log = Game.Then("click rotate", "drag Barut cev", "wait 5.1", "drag Zrno cev", "wait 1.1", "click sipka", "wait 1.1");
            Assert.Contains("sipka: AudioSource.PlayOneShot Reject", log);
            Assert.False(sipkaFlint.rodRammed);

            // A fresh Play that clicks tips first turns tipsOn off, and the same refused drag then
            // prints no HelpMe.
            log = Game.Play("musket", "click tips", "drag Zrno cev", "wait 1");
            Assert.False(showTips.tipsOn);
            Assert.DoesNotContain("HelpMe", log);
        }

        [Fact]
        public void ShotFiresOnlyWhenAllIsDoneAndClearsEveryFlag()
        {
            Game.Play("musket", Loaded);
            // Without setTrigger clicked, Okidac does not fire and the hammer stays cocked.
            string log = Game.Then("click Okidac", "wait 0.5");
            Assert.DoesNotContain("MusketRecoil", log);
            Assert.True(orozFlint.cocked);

            // PressFromElsewhere gives Okidac OnMouseOver without OnMouseUp. The full shot that
            // follows shows that the load is still in place.
            Game.PressFromElsewhere("Okidac");
            log = Game.Then("click setTrigger", "wait 0.2", "click Okidac", "wait 1.5");
            Assert.Contains("GameObject: Animator.Play MusketRecoil", log);
            Assert.Contains("Okidac: AudioSource.PlayOneShot GunShot", log);
            Assert.Contains("eff_pucaj: ParticleSystem.Play", log);
            Assert.Contains("txt_bullets_num: Text \"0/1\"", log);
            // A shot clears all six flags, so the repeated Okidac, setTrigger, Okidac that follows
            // only gets Locked.
            Assert.Equal(new[] { false, false, false, false, false, false }, Flags());

            log = Game.Then("click Okidac", "click setTrigger", "click Okidac", "wait 0.5");
            Assert.DoesNotContain("MusketRecoil", log);
            Assert.Contains("Okidac: AudioSource.PlayOneShot Locked", log);
        }

        [Fact]
        public void CapAloneOnlySnaps()
        {
            // Only Oroz, the cap, Oroz and setTrigger are done. With no powder or ball, Okidac
            // plays Capfire and eff_pucaj2 without recoil, and capOn and cocked are cleared.
            string log = Game.Play("musket", "click Oroz", "drag Kapisla cap", "wait 1.5", "click Oroz", "click setTrigger", "click Okidac", "wait 1.5");
            Assert.Contains("Okidac: AudioSource.PlayOneShot Capfire", log);
            Assert.Contains("eff_pucaj2: ParticleSystem.Play", log);
            Assert.DoesNotContain("MusketRecoil", log);
            Assert.False(DragCap.capOn);
            Assert.False(orozFlint.cocked);
        }

        [Fact]
        public void SoundThemesCycleAndTheShotPlaysTheChosenOne()
        {
            Game.Play("musket");
            // Each click advances the theme, starting from default: metal, zombie, glass, then
            // back to default. Four clicks make one full cycle.
            var themes = Enumerable.Range(0, 4).Select(i =>
            {
                Game.Then("click sound");
                return new[] { SndChange.defaultSnd, SndChange.metalSnd, SndChange.zombieSnd, SndChange.glassSnd };
            }).ToArray();
            Assert.Equal(new[] { false, true, false, false }, themes[0]);
            Assert.Equal(new[] { false, false, true, false }, themes[1]);
            Assert.Equal(new[] { false, false, false, true }, themes[2]);
            Assert.Equal(new[] { true, false, false, false }, themes[3]);

            // One more click selects metal, so the shot after a full load plays GunShotMetal.
            Game.Then("click sound");
            Game.Then(Loaded);
            string log = Game.Then("click setTrigger", "click Okidac", "wait 1.5");
            Assert.Contains("Okidac: AudioSource.PlayOneShot GunShotMetal", log);
        }

        [Fact]
        public void UnlimitedAmmoFiresWhenCocked()
        {
            // Reset in finally so that a failed assertion cannot leave unlimited ammo on for later
            // tests.
            main_init._unlimitAmmo = true;
            try
            {
                // With unlimited ammo, two Oroz clicks and setTrigger are enough: no powder, ball
                // or cap is needed, and the counter never shows 0/1.
                string log = Game.Play("musket", "click Oroz", "click Oroz", "click setTrigger", "click Okidac", "wait 1.5");
                Assert.Contains("GameObject: Animator.Play MusketRecoil", log);
                Assert.DoesNotContain("\"0/1\"", log);
            }
            finally
            {
                main_init._unlimitAmmo = false;
            }
        }
    }
}
