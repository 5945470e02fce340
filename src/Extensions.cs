/*
 * Extends CharacterMaster with a check that it has no living body and no revive items left.
 */
using RoR2;

namespace Auriel
{
    public static class Extensions
    {

        public static bool IsDeadAndOutOfLives(this CharacterMaster m)
        {
            if (!m.GetBody() || !m.GetBody().healthComponent.alive)
            {
                // Both the base and void extra-life items count, so holding either one keeps the
                // result false.
                bool hasNoLives = m.inventory.GetItemCount(RoR2Content.Items.ExtraLife) <= 0 && m.inventory.GetItemCount(DLC1Content.Items.ExtraLifeVoid) <= 0;

                if (hasNoLives)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
