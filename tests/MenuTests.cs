/*
 * Checks that a menu item whose selectability depends on trial mode follows
 * Guide.SimulateTrialMode, which the stub's IsTrialMode returns.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using MRPG.GUI;
using Xunit;

namespace MRPG.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TrialModeItemIsSelectableOnlyWhileInTrial()
        {
            bool inTrial = false, afterPurchase = true;
            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                GameMenu menu = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha });
                GameMenuItem purchase = new GameMenuItem(menu, "Debug\\\\blank", new SVector2(1), new int[][] { new int[] { 0 } }, 1, Vector2.Zero, 0);
                // With this dependency SetSelectable should make the item selectable while in
                // trial and not once the trial flag is cleared.
                purchase.SelectabilityType = GameMenuSelectabilityDependancyType.TrialMode;
                try
                {
                    purchase.SetSelectable();
                    inTrial = purchase.Selectable;
                    Guide.SimulateTrialMode = false;
                    purchase.SetSelectable();
                    afterPurchase = purchase.Selectable;
                }
                finally
                {
                    // Trial mode goes back to true, the stub's starting value, even if a step
                    // throws, so later tests still run as a trial.
                    Guide.SimulateTrialMode = true;
                    GameManager.Scenes.Remove(scene);
                }
            });

            Assert.True(inTrial);
            Assert.False(afterPurchase);
        }
    }
}
