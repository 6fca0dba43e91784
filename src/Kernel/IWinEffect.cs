/*
 * Contract for a table's win effect, shown for the winner and later hidden, which FightManager
 * looks up on the loaded table.
 */
using Fight;

namespace Kernel
{
    public interface IWinEffect
    {
        void PlayEffect(EPlayerIndex index);
        void HideEffect();
    }
}
