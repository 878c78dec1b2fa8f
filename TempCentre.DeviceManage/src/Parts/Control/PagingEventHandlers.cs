namespace TempCentre.DeviceManage.Parts.Control
{
    /// <summary>
    /// Paging.PageChanging: raised before the page changes; a handler may cancel it (e.IsCancel).
    /// </summary>
    public delegate void PageChangingRouteEventHandler(object sender, PageChangingEventArgs e);

    /// <summary>
    /// Paging.PageChanged: raised after the page changed.
    /// </summary>
    public delegate void PageChangedRouteEventHandler(object sender, PageChangedEventArgs e);
}
