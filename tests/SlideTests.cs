/*
 * Tests the sliding actions in the shotgun, gatling and lever scenes. These are shells through
 * cev, the rel_button pump or rack, firing, the lever's turn, the folding stock and the camera
 * zoom. Counts come from bulletsNo.Bullets and from the log: gui_bullets text, sounds, hidden
 * MetakT sprites and particle emits.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SlideTests
    {
        static readonly string[] FourShells = { "drag Shell cev", "wait 1", "drag Shell cev", "wait 1", "drag Shell cev", "wait 1", "drag Shell cev", "wait 1" };
        /// <summary>
        /// Dragging to x 700 prints Gun_Reload_Back and to x 1100 Gun_Reload_Fwd, as the pump test
        /// below checks.
        /// </summary>
        static readonly string[] Pump = { "drag rel_button 700 540", "drag rel_button 1100 540", "wait 0.5" };

        static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

        [Fact]
        public void ShellsFillTheMagazineAndOneMoreGoesInWithARoundChambered()
        {
            // Four shells fill the magazine, and the fifth is refused with PatronOff. After a pump
            // chambers one round, one more shell fits and the next does not: 5 in all, with one
            // GranUlazi.
            string log = Game.Play("shotgun", FourShells);
            Assert.Contains("gui_bullets: Text \"4\"", log);
            log = Game.Then("drag Shell cev", "wait 1");
            Assert.Equal(4, bulletsNo.Bullets);
            Assert.Contains("Shell: AudioSource.PlayOneShot PatronOff", log);

            Game.Then(Pump);
            log = Game.Then("drag Shell cev", "wait 1", "drag Shell cev", "wait 1");
            Assert.Equal(5, bulletsNo.Bullets);
            Assert.Equal(1, Count(log, "GranUlazi"));

            // In the lever scene, a shell opens LoadingGate1 and then closes it, in that order.
            log = Game.Play("lever", "drag Shell cev", "wait 1.5");
            Assert.Matches("LoadingGate1: Animator.Play gateOpen(.|\n)*LoadingGate1: Animator.Play gateClosed", log);
        }

        [Fact]
        public void PumpChambersARoundHidesTheMagazineRoundAndEjectsASpentShellOnce()
        {
            Game.Play("shotgun", FourShells);
            // The back stroke alone sets OnceReloaded, hides MetakT4 and tilts gun between 0.1 and
            // 2 degrees.
            string log = Game.Then("drag rel_button 700 540");
            Assert.True(gizmoShotgun.OnceReloaded);
            Assert.Contains("rel_button: AudioSource.PlayOneShot Gun_Reload_Back", log);
            Assert.Contains("MetakT4: SpriteRenderer.enabled False", log);
            Assert.InRange(GameObject.Find("gun").transform.rotation.eulerAngles.z, 0.1f, 2);
            log = Game.Then("drag rel_button 1100 540", "wait 0.5");
            Assert.Contains("rel_button: AudioSource.PlayOneShot Gun_Reload_Fwd", log);
            // After the forward stroke, the Animator's speed is back at 1.
            Assert.Equal(1, GameObject.Find("rel_button").GetComponent<Animator>().speed);
            // A drag back only to x 843, then forward, prints DRUGA TRECINA exactly once.
            log = Game.Then("drag rel_button 843 540", "drag rel_button 1100 540", "wait 0.5");
            Assert.Equal(1, Count(log, "DRUGA TRECINA"));

            // After a shot, the pump ejects one spent shell (Caure emits 1) and hides MetakT3. A
            // second pump with no shot between emits no Caure, and Bullets stays 3.
            log = Game.Then("click Okidac", "send rel_button ReloadBack", "wait 0.3", "send rel_button ReloadFwd", "wait 1.2");
            Assert.Equal(1, Count(log, "Caure: ParticleSystem.Emit 1"));
            Assert.Contains("MetakT3: SpriteRenderer.enabled False", log);
            Assert.True(gizmoShotgun.OnceReloaded);
            log = Game.Then("send rel_button ReloadBack", "wait 0.3", "send rel_button ReloadFwd", "wait 1.2");
            Assert.DoesNotContain("Caure", log);
            Assert.Equal(3, bulletsNo.Bullets);
        }

        [Fact]
        public void PumpGunFiresOnlyAChamberedRound()
        {
            // A shell only in the magazine does not fire: Empty plays and Bullets stays 1.
            string log = Game.Play("shotgun", "drag Shell cev", "wait 1", "click Okidac");
            Assert.Contains("Okidac: AudioSource.PlayOneShot Empty", log);
            Assert.Equal(1, bulletsNo.Bullets);

            // 1 shell plus four more leaves 4, since the fifth is refused. The pump chambers one,
            // the shot leaves gui_bullets at 3, and the second click, with no pump between, is
            // Empty.
            Game.Then(FourShells);
            log = Game.Then(Pump);
            log = Game.Then("click Okidac", "click Okidac");
            Assert.Equal(1, Count(log, "PlayOneShot Shot"));
            Assert.Equal(1, Count(log, "PlayOneShot Empty"));
            Assert.Contains("Handheld: Vibrate", log);
            Assert.Contains("gui_bullets: Text \"3\"", log);
            Assert.True(shotguntrigger.Shooted);
        }

        [Fact]
        public void GatlingRackEjectsALiveRoundAndTheBoltStaysBackAfterTheLast()
        {
            // Three shells and two racks: the second rack ejects one live round (Meci emits 1), so
            // Bullets goes from 3 to 2.
            string log = Game.Play("gatling", "drag Shell cev", "wait 1", "drag Shell cev", "wait 1", "drag Shell cev", "wait 1",
                "send rel_button ReloadBack", "send rel_button ReloadFwd", "wait 0.3", "send rel_button ReloadBack", "wait 1", "send rel_button ReloadFwd");
            Assert.Equal(1, Count(log, "Meci: ParticleSystem.Emit 1"));
            Assert.Equal(2, bulletsNo.Bullets);

            // The first shot leaves zadnjiMetak false. The last shot and an Empty click set it,
            // and rel_button is held at local x -2.
            log = Game.Then("click Okidac", "wait 0.3");
            Assert.True(gizmoShotgun.OnceReloaded);
            Assert.False(mguntrigger.zadnjiMetak);
            log = Game.Then("click Okidac", "wait 0.3", "click Okidac");
            Assert.Equal(1, Count(log, "PlayOneShot Shot"));
            Assert.Equal(1, Count(log, "PlayOneShot Empty"));
            Assert.True(mguntrigger.zadnjiMetak);
            Assert.Equal(-2, GameObject.Find("rel_button").transform.localPosition.x);

            // ReloadBack then moves rel_button to local x -2.14.
            Game.Then("send rel_button ReloadBack");
            Assert.Equal(-2.14f, GameObject.Find("rel_button").transform.localPosition.x, 3);

            // Unlimited ammo is static, so the finally resets it. Even with it on, two full drags
            // of rel_button eject only one live round, and Bullets is 2.
            main_init._unlimitAmmo = true;
            try
            {
                log = Game.Play("gatling", "drag Shell cev", "wait 1", "drag Shell cev", "wait 1");
                for (int i = 0; i < 2; i++) log += Game.Then("drag rel_button 700 540", "drag rel_button 1100 540", "wait 1");
                Assert.Equal(1, Count(log, "Meci: ParticleSystem.Emit 1"));
                Assert.Equal(2, bulletsNo.Bullets);
            }
            finally
            {
                main_init._unlimitAmmo = false;
            }
        }

        [Fact]
        public void LeverTurnsWithinItsLimitsAndSnaps()
        {
            // A drag far to the right leaves the lever at 39 degrees and plays izmedju. A drag the
            // other way leaves it at 1.
            string log = Game.Play("lever", "drag rel_button 1500 0");
            Transform lever = GameObject.Find("rel_button").transform;
            Assert.Equal(39, lever.rotation.eulerAngles.z, 2);
            Assert.Contains("rel_button: AudioSource.PlayOneShot izmedju", log);

            Game.Then("drag rel_button 400 1000");
            Assert.Equal(1, lever.rotation.eulerAngles.z, 2);
        }

        [Fact]
        public void StockFoldsAndUnfoldsAndTheCameraZoomsWithinItsClamp()
        {
            // Folding sets drska, cross-fades Gunstock and brings orthographicSize to 3.7. The
            // second click plays Gunstock at speed -1 and clears drska.
            string log = Game.Play("shotgun", "click Drska_Levo", "wait 0.6");
            Assert.True(gunstock.drska);
            Assert.Contains("Drska_Levo: Animation.CrossFade Gunstock", log);
            Assert.Equal(3.7f, Camera.main.orthographicSize, 3);

            log = Game.Then("click Drska_Levo", "wait 0.6");
            Assert.False(gunstock.drska);
            Assert.Contains("Drska_Levo: Animation.CrossFade Gunstock speed -1", log);

            // Scroll -20 settles at size 10 and a following +1 at 9, so positive scroll shrinks
            // the size. After +20 and then -1, the size reads 3.
            Game.Then("scroll -20", "wait 3");
            Assert.Equal(10, Camera.main.orthographicSize, 3);
            Game.Then("scroll 1", "wait 1");
            Assert.Equal(9, Camera.main.orthographicSize, 3);
            Game.Then("scroll 20", "wait 3", "scroll -1", "wait 1");
            Assert.Equal(3, Camera.main.orthographicSize, 3);
        }
    }
}
