/*
 * Plays the flarePistol scene and checks the printed log and the static flags. One test runs the
 * whole cycle of barrel, shell, Oroz and Okidac. The others show that a missing step is refused,
 * and that unlimited ammo fires without loading. Each Game.Then returns only what its own actions
 * print, so each assertion sees that step alone.
 */
using Xunit;

namespace Tests
{
    public class FlarePistolTests
    {
        [Fact]
        public void OpenLoadCloseCockFire()
        {
            // After the 1.5 s wait the shell is in: grIn is set, gPart shows and the counter reads
            // 1/1.
            string log = Game.Play("flarePistol", "click barrel", "wait 0.6", "drag Shell cev", "wait 1.5");
            Assert.True(DragObject.grIn);
            Assert.Contains("gPart: SpriteRenderer.enabled True", log);
            Assert.Contains("txt_bullets_num: Text \"1/1\"", log);

            log = Game.Then("click barrel", "wait 0.6", "click Oroz", "click Okidac", "wait 1");
            // The regex needs FlareP_Recoil printed before Grenade_Launch; (.|\n)* lets any number
            // of lines lie between them.
            Assert.Matches(@"MasterParent: Animation.Play FlareP_Recoil(.|\n)*Okidac: AudioSource.PlayOneShot Grenade_Launch", log);
            Assert.Contains("gPart: SpriteRenderer.enabled False", log);
            Assert.Contains("txt_bullets_num: Text \"0/1\"", log);
            Assert.DoesNotContain("Locked", log);
            Assert.False(DragObject.grIn);

            // PressFromElsewhere reaches Okidac by OnMouseOver only. The real click after it, with
            // the shell already spent, must give Locked and no recoil.
            Game.PressFromElsewhere("Okidac");
            log = Game.Then("wait 0.2", "click Okidac", "wait 0.5");
            Assert.Contains("Okidac: AudioSource.PlayOneShot Locked", log);
            Assert.DoesNotContain("FlareP_Recoil", log);
        }

        [Fact]
        public void NoLoadWithTheBarrelClosedOrAShellIn()
        {
            // With the barrel closed, the drag and the DodajMetak message are both refused:
            // PatronOff plays and GranUlazi never appears.
            string log = Game.Play("flarePistol", "drag Shell cev", "wait 1.5", "send Shell DodajMetak", "wait 1.5");
            Assert.False(DragObject.grIn);
            Assert.Contains("Shell: AudioSource.PlayOneShot PatronOff", log);
            Assert.DoesNotContain("GranUlazi", log);

            log = Game.Then("click barrel", "wait 0.6", "send Shell DodajMetak", "wait 1.5", "send Shell DodajMetak", "wait 1.5");
            Assert.True(DragObject.grIn);
            // Once a shell is in, the second DodajMetak is refused, so GranUlazi is printed
            // exactly once.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "GranUlazi"));
        }

        [Fact]
        public void NoShotWithTheBarrelOpenTheHammerDownOrNoShell()
        {
            // Three refusals share one log: first no shell, then the barrel open with a shell in,
            // then the barrel closed but Oroz not clicked. Each gives one Locked.
            string log = Game.Play("flarePistol", "click Oroz", "click Okidac", "wait 1");
            Assert.False(orozS.cocked);
            log += Game.Then("click barrel", "wait 0.6", "send Shell DodajMetak", "wait 1.5", "click Oroz", "click Okidac", "wait 1");
            log += Game.Then("click barrel", "wait 0.6", "click Okidac", "wait 1");
            Assert.DoesNotContain("FlareP_Recoil", log);
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(log, "PlayOneShot Locked").Count);
            Assert.True(DragObject.grIn);
        }

        [Fact]
        public void UnlimitedAmmoCocksAndFiresByItself()
        {
            // _unlimitAmmo is static, so the finally block resets it even when an assertion fails;
            // otherwise it would leak into later tests.
            main_init._unlimitAmmo = true;
            try
            {
                string log = Game.Play("flarePistol", "click Okidac", "wait 1");
                Assert.Contains("Oroz: Animator.Play orozBack", log);
                Assert.Contains("Okidac: AudioSource.PlayOneShot Grenade_Launch", log);
                Assert.DoesNotContain("\"0/1\"", log);
            }
            finally
            {
                main_init._unlimitAmmo = false;
            }
        }
    }
}
