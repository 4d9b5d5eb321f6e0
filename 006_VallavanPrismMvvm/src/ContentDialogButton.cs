namespace Vallavan.Prism.Mvvm
{
    /// <summary>
    /// Button types for ContentDialog (e.g. Primary, Secondary, Close).
    /// </summary>
    public enum ContentDialogButton
    {
        /// <summary>
        /// None means no button is the default.
        /// </summary>
        None,
        Primary,
        Secondary,
        Close
    }
}
