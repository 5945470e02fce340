/*
 * Restricts a skill so it is usable only while at least one player's master is dead with no extra
 * lives left, on top of the base skill checks.
 */
using JetBrains.Annotations;
using RoR2;
using RoR2.Skills;

namespace Auriel
{
    class RezSkillDef : SkillDef
    {
        internal static bool IsExecutable([NotNull] GenericSkill skillSlot)
        {
            bool isExecutable = false;
            // Scans every player without stopping early; an empty player list yields false.
            foreach(PlayerCharacterMasterController controller in PlayerCharacterMasterController.instances)
            {
                if (controller.master && controller.master.IsDeadAndOutOfLives())
                {
                    isExecutable = true;
                }
            }

            return isExecutable;
        }

        public override bool CanExecute([NotNull] GenericSkill skillSlot)
        {
            return IsExecutable(skillSlot) && base.CanExecute(skillSlot);
        }

        public override bool IsReady([NotNull] GenericSkill skillSlot)
        {
            return base.IsReady(skillSlot) && IsExecutable(skillSlot);
        }
    }
}
