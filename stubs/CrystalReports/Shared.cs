// Stand-in for Crystal Reports for .NET (CrystalDecisions.Shared): the enumerations that the theme
// designer uses. Crystal Reports is not served by any registry here and its runtime is
// Windows-only, so this stand-in only lets the designer's code run.
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// The kinds of report area sections.
    /// </summary>
    public enum AreaSectionKind
    {
        Unknown,
        ReportHeader,
        PageHeader,
        GroupHeader,
        Detail,
        GroupFooter,
        PageFooter,
        ReportFooter,
        Header
    }

    /// <summary>
    /// The kinds of report objects; each has a class of the same name in the engine namespace.
    /// </summary>
    public enum ReportObjectKind
    {
        BlobFieldObject,
        BoxObject,
        CrossTabObject,
        FieldObject,
        GraphicObject,
        LineObject,
        MapObject,
        OlapGridObject,
        SubreportObject,
        TextObject
    }

    /// <summary>
    /// Line styles of lines and boxes, numbered as the theme XML stores them.
    /// </summary>
    public enum LineStyle
    {
        NoLine = 0,
        SingleLine = 1,
        DoubleLine = 2,
        DashLine = 3,
        DotLine = 4,
        BlankLine = 5,
        FirstInvalidLineStyle = 6
    }
}
