namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces
{
    /// <summary>
    /// Shows IBoardDetectionViewModel.BoardToConsider and lets the user pick one; returns when
    /// the choice is made.
    /// </summary>
    public interface IBoardDetectionView
    {
        void Visualize();
    }
}
