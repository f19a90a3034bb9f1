using System;

namespace Shared.Core.Models.Enums
{
    public enum ActionMethod
    {
        Save,
        Delete,
        SaveAndNew
    }

    /// <summary>
    /// Flags: EditOrCreate is Edit | Create, tested as (Mode &amp; EditOrCreate) == None.
    /// </summary>
    [Flags]
    public enum ActionMode
    {
        None = 0,
        View = 1,
        Edit = 2,
        Create = 4,
        EditOrCreate = Edit | Create
    }

    [Flags]
    public enum ApiSignOnIDResponseAttributeAction
    {
        Store = 1,
        Return = 2
    }

    public enum DailySummaryAchPosPayPermission
    {
    }

    public enum DailySummaryPosPayPermission
    {
    }

    public enum DailySummaryReturnItemsPermission
    {
    }

    /// <summary>
    /// Flags: the filter views pass Toggle | Icon/Text (and Toggled) as one converter parameter.
    /// </summary>
    [Flags]
    public enum FormattedStringConverterOption
    {
        Text = 1,
        Icon = 2,
        Toggle = 4,
        Toggled = 8
    }

    [Flags]
    public enum InitialConfigFeatureFlags
    {
    }

    public enum ReturnItemDispositionEnum
    {
    }

    public enum SeverityColor
    {
    }
}
