namespace TaltaTia.CollapsiblePanel
{
    /// <summary>Whether a CollapsiblePanel shows its content or only its header.</summary>
    public enum PanelStateOptions
    {
        Collapsed,
        Expanded
    }
}
