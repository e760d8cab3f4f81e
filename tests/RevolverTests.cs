/*
 * Tests the revolver in mainScene and colt through static guncontrol fields. metakid moves in
 * steps of 60: 60 at start, 120 after closing, 360 and then 300 as Oroz is pressed. bullet1State
 * to bullet6State read 0 for empty, 1 when loaded and 2 once that chamber has fired. The tests
 * cover opening with otvarac, loading single rounds and the moon clip, spinning, cocking, firing,
 * ejecting, the ad after twelve shots, and the swipe length.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RevolverTests
    {
        /// <summary>
        /// Escapes the text so that the parentheses and dots in names such as HelpMe(Clone) match
        /// literally.
        /// </summary>
        static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

        /// <summary>
        /// Puts the six chamber states in order, so they can be compared with one array.
        /// </summary>
        static int[] States() => new[] { guncontrol.bullet1State, guncontrol.bullet2State, guncontrol.bullet3State,
            guncontrol.bullet4State, guncontrol.bullet5State, guncontrol.bullet6State };

        [Fact]
        public void CylinderOpensAndClosesStepsMetakidAndHintsThreeTimesWhenLoaded()
        {
            Game.Play("mainScene", "click otvarac");
            Assert.True(lockSC.locktrig);
            Assert.Equal(60, guncontrol.metakid);

            // One round is loaded and chamber is clicked: locktrig clears, metakid goes from 60 to
            // 120, and no hint is instantiated.
            string log = Game.Then("click metakload", "wait 1.1", "click chamber");
            Assert.False(lockSC.locktrig);
            Assert.Equal(120, guncontrol.metakid);
            Assert.Contains("otvarac: Animator.Play lockrotatestop", log);
            Assert.Equal(0, Count(log, "Instantiate"));

            // Four more open/close rounds with a round loaded yield exactly three HelpMe clones,
            // not four.
            for (int i = 0; i < 4; i++) log += Game.Then("click otvarac", "wait 0.6", "click otvarac");
            Assert.Equal(3, Count(log, "HelpMe(Clone): Instantiate"));
        }

        [Fact]
        public void SingleRoundsLoadByClickDragAndMessageInTheOrderTheHammerMeetsThem()
        {
            // Loading by click, by drag onto cev and by the DodajMetak message gives three rounds.
            // They land in chambers 1, 5 and 6, not 1, 2 and 3.
            Game.Play("mainScene", "click otvarac", "click metakload", "wait 1.1", "drag DragSingle cev", "wait 1", "send DragSingle DodajMetak", "wait 1");
            Assert.Equal(3, guncontrol.metakint);
            Assert.Equal(new[] { 1, 0, 0, 0, 1, 1 }, States());
        }

        [Fact]
        public void NoMoreThanSixRoundsAndNoneWithTheCylinderClosed()
        {
            // With the cylinder closed, DodajMetak plays PatronOff and metakint stays 0.
            string log = Game.Play("mainScene", "click metakload", "wait 1.1", "send DragSingle DodajMetak", "wait 1");
            Assert.Equal(0, guncontrol.metakint);
            Assert.Contains("DragSingle: AudioSource.PlayOneShot PatronOff", log);

            Game.Then("click otvarac");
            // Six messages fill the cylinder. The seventh message and a metakload click are
            // refused with PatronOff and no metakload animation, so metakint stays 6.
            for (int i = 0; i < 6; i++) Game.Then("send DragSingle DodajMetak", "wait 1.4");
            log = Game.Then("send DragSingle DodajMetak", "wait 1.4", "click metakload", "wait 1.1");
            Assert.Equal(6, guncontrol.metakint);
            Assert.Contains("PlayOneShot PatronOff", log);
            Assert.DoesNotContain("metak: Animator.Play metakload", log);
        }

        [Fact]
        public void MoonClipFillsAnEmptyCylinderOnly()
        {
            // The moon clip, by click or by drag, fills all six chambers of an empty open cylinder
            // and leaves moontrig false.
            Game.Play("mainScene", "click otvarac", "click moon", "wait 1.2");
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, States());
            Assert.Equal(6, guncontrol.metakint);
            Assert.False(guncontrol.moontrig);

            Game.Play("mainScene", "click otvarac", "drag DragMoon cev", "wait 1.2");
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, States());

            // With one round already in, DodajMoon is refused with PatronOff and only that round
            // remains.
            string log = Game.Play("mainScene", "click otvarac", "click metakload", "wait 1.1", "click moon", "send DragMoon DodajMoon", "wait 1.2");
            Assert.Equal(1, guncontrol.metakint);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, States());
            Assert.Contains("DragMoon: AudioSource.PlayOneShot PatronOff", log);
        }

        [Fact]
        public void TapOnTheClosedCylinderSpinsItAndASecondTapStopsIt()
        {
            // The first tap sets spinTap and moves metakid off 60. The second tap stops it, and
            // metakid is unchanged after another 0.3 s.
            Game.Play("mainScene", "click chamber", "wait 0.3");
            Assert.True(chamber3d.spinTap);
            int spun = guncontrol.metakid;
            Game.Then("click chamber", "wait 0.3");
            Assert.False(chamber3d.spinTap);
            int stopped = guncontrol.metakid;
            Game.Then("wait 0.3");
            Assert.NotEqual(60, spun);
            Assert.Equal(stopped, guncontrol.metakid);
        }

        [Fact]
        public void HammerCocksAndTurnsTheCylinderThenDropsOrDecocksWhenColt()
        {
            // In mainScene, pressing Oroz sets cock and moves metakid from 60 to 360. Releasing it
            // prints orozDecock at 0.10 or 0.12 s. A second press moves metakid on to 300.
            string log = Game.Play("mainScene", "press Oroz");
            Assert.True(backtriger.cock);
            Assert.Equal(360, guncontrol.metakid);
            Assert.Contains("Oroz: Animator.Play orozCock", log);
            log = Game.Then("release Oroz", "wait 0.1");
            Assert.Matches(@"0\.1[02] Oroz: Animator\.Play orozDecock", log);
            Game.Then("press Oroz");
            Assert.True(backtriger.cock);
            Assert.Equal(300, guncontrol.metakid);

            // In colt, Oroz works by clicks. The second click clears cock and plays triggerOdPola,
            // and metakid stays at 360.
            Game.Play("colt", "click Oroz");
            log = Game.Then("click Oroz", "wait 0.1");
            Assert.False(backtriger.cock);
            Assert.Contains("okidac: Animator.Play triggerOdPola", log);
            Assert.Equal(360, guncontrol.metakid);
        }

        [Fact]
        public void TriggerFiresTheLiveChamberWithFlashEffectShakeAndRecoil()
        {
            // Two rounds are loaded by metakload, then the cylinder is closed with a 0.5 s wait
            // before the press.
            Game.Play("mainScene", "click otvarac", "click metakload", "wait 1.1", "click metakload", "wait 1.1", "click otvarac", "wait 0.5");
            Quaternion before = GameObject.Find("chamber").transform.rotation;
            string log = Game.Then("press okidac");
            Assert.True(trigerscript.RecoilOn);
            // While okidac is held, RecoilOn is set but the chamber transform has not rotated yet.
            Assert.Equal(before, GameObject.Find("chamber").transform.rotation);
            log += Game.Then("release okidac", "wait 0.5");

            // Chamber 1 now reads 2 and NoOfShots is 1. The sound, shake, particles, vibration,
            // both flashes and the return to iddlegun must each be printed.
            Assert.Equal(new[] { 2, 0, 0, 0, 0, 1 }, States());
            Assert.Equal(1, guncontrol.NoOfShots);
            foreach (string seen in new[] { "okidac: AudioSource.PlayOneShot Shot", "gun: Animator.Play gunshake", "eff_pucaj: ParticleSystem.Play",
                "Handheld: Vibrate", "flash2: SpriteRenderer.enabled True", "flash1: SpriteRenderer.enabled True", "gun: Animator.Play iddlegun" })
                Assert.Contains(seen, log);
            Assert.False(trigerscript.RecoilOn);

            // The next click fires chamber 6, and Indicator's z rotation ends at 300 degrees.
            Game.Then("click okidac", "wait 0.5");
            Assert.Equal(new[] { 2, 0, 0, 0, 0, 2 }, States());
            Assert.Equal(300, GameObject.Find("Indicator").transform.rotation.eulerAngles.z, 0);
        }

        [Fact]
        public void SpentChamberDoesNotFireTwiceAndAnOpenCylinderOnlyClicks()
        {
            // With the cylinder open, okidac only plays Locked. Closed, seven clicks give one Shot
            // and six Empty, so the fired chamber does not fire again.
            string log = Game.Play("mainScene", "click otvarac", "click metakload", "wait 1.1", "click okidac");
            Assert.Contains("okidac: AudioSource.PlayOneShot Locked", log);
            log = Game.Then("click otvarac");
            for (int i = 0; i < 7; i++) log += Game.Then("click okidac", "wait 0.3");
            Assert.Equal(1, Count(log, "PlayOneShot Shot"));
            Assert.Equal(6, Count(log, "PlayOneShot Empty"));
        }

        [Fact]
        public void EjectPlaysOneSoundPerShellAndRoundThenEmpties()
        {
            // The moon clip goes in, the cylinder closes and two shots are fired, leaving two
            // fired chambers and four loaded ones.
            Game.Play("mainScene", "click otvarac", "click moon", "wait 1.2", "click otvarac");
            for (int i = 0; i < 2; i++) Game.Then("click okidac", "wait 0.3");
            // gunempty with the cylinder closed plays NijeSpusten. Once the cylinder is open, it
            // plays Prazni twice and Puni four times, one per chamber, and every state returns to
            // 0.
            string log = Game.Then("click gunempty", "click otvarac", "wait 0.2", "click gunempty", "wait 2");

            Assert.Contains("NijeSpusten: AudioSource.Play", log);
            Assert.Equal(2, Count(log, "Prazni: AudioSource.Play"));
            Assert.Equal(4, Count(log, "PlayOneShot Puni"));
            Assert.Equal(0, guncontrol.metakint);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, States());
        }

        [Fact]
        public void AdShowsOnTheFirstOpeningAfterTwelveShots()
        {
            // Two rounds of emptying, moon clip, closing and six shots make twelve shots with no
            // ad. The three otvarac clicks that follow show the ad exactly once and leave
            // NoOfShots at 0.
            Game.Play("mainScene");
            string log = "";
            for (int round = 0; round < 2; round++)
            {
                log += Game.Then("click otvarac", "click gunempty", "wait 1.6", "click moon", "wait 1.2", "click otvarac");
                for (int i = 0; i < 6; i++) log += Game.Then("click okidac", "wait 0.3");
            }
            Assert.DoesNotContain("ShowFullScreenAd", log);
            log = Game.Then("click otvarac", "click otvarac", "click otvarac");
            Assert.Equal(1, Count(log, "currentActivity: Call ShowFullScreenAd(\"\")"));
            Assert.Equal(0, guncontrol.NoOfShots);
        }

        [Fact]
        public void SwipeLengthIsNegativeRightToLeft()
        {
            // Swipe from x 1500 to 500 gives -1000, negative for right to left. From (500,500) to
            // (900,800) it gives 500, that is √(400²+300²).
            Game.Play("mainScene", "touch 1500 500 500 500");
            Assert.Equal(-1000, _swipe.length, 1);
            Game.Then("touch 500 500 900 800");
            Assert.Equal(500, _swipe.length, 1);
        }
    }
}
