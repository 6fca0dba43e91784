/*
 * Contract for a table's goal effect, which FightManager looks up among the loaded table's
 * components.
 */
using Fight;

namespace Kernel
{
    public interface IGoalEffect
    {
        void PlayEffect(EPlayerIndex index);
    }
}
