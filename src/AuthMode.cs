namespace SocialMonitor
{
    //
    // Who signs in to Facebook when a child is added: the parent (Normal) or the child (Full)
    //
    public enum AuthMode
    {
        Normal,
        Full
    }
}
