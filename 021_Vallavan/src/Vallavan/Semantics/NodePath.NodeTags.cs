/*
 * Gives each NodePath case a named integer equal to the Tag that case reports, numbered 0 to 65
 * with no gaps or repeats. Code can then switch on Tag or compare it by name instead of by a bare
 * number. The IsXxx properties of NodePath test Tag against these same numbers written as
 * literals, so the constants and those literals must always change together.
 */
namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    /// <summary>The case numbers of NodePath (its Tag), by case name without the Step suffix.</summary>
    public static class NodeTags
    {
        /// <summary>
        /// Top is 0, the lowest tag; from here each case in the list takes the next number.
        /// </summary>
        public const int Top = 0;
        public const int Object = 1;
        public const int VariableDeclarations = 2;
        public const int Variable = 3;
        public const int Parameter = 4;
        public const int Procedure = 5;
        public const int Event = 6;
        public const int TypeDefinition = 7;
        public const int Dot = 8;
        public const int WithDo = 9;
        public const int Assign = 10;
        public const int Trigger = 11;
        public const int Scope = 12;
        public const int IsAs = 13;
        public const int Call = 14;
        public const int Field = 15;
        public const int SystemField = 16;
        public const int FieldModification = 17;
        public const int Key = 18;
        public const int FieldGroup = 19;
        public const int FieldGroupModification = 20;
        /// <summary>
        /// RootProperty (21) and Property (22) are both produced by NodePathContextBuilder's
        /// Property callback. RootProperty is used only when none of the specific property kinds
        /// matched and the parent path is a request page or an object.
        /// </summary>
        public const int RootProperty = 21;
        public const int Property = 22;
        public const int LinkProperty = 23;
        public const int CalcFormulaProperty = 24;
        public const int ExpressionProperty = 25;
        public const int EnumLiteralProperty = 26;
        public const int OptionLiteralProperty = 27;
        public const int PageFieldReferenceProperty = 28;
        public const int OrderByProperty = 29;
        public const int ViewProperty = 30;
        public const int FieldListProperty = 31;
        public const int TableRelation = 32;
        /// <summary>
        /// Condition is 33, the value IsConditionStep compares against. From here down, each
        /// constant matches one literal in the step factories, ending with EventSubscriber.
        /// </summary>
        public const int Condition = 33;
        public const int RequestPage = 34;
        public const int ReportDataItem = 35;
        public const int ReportColumn = 36;
        public const int ReportLayout = 37;
        public const int ReportLabel = 38;
        public const int ReportAddColumns = 39;
        public const int ReportAddDataItems = 40;
        public const int ReportModifyElement = 41;
        public const int QueryDataItem = 42;
        public const int QueryColumn = 43;
        public const int QueryFilter = 44;
        public const int XmlPortTableElement = 45;
        public const int XmlPortTextElement = 46;
        public const int XmlPortTextAttribute = 47;
        public const int XmlPortFieldElement = 48;
        public const int XmlPortFieldAttribute = 49;
        public const int PageControl = 50;
        public const int PageControlArea = 51;
        public const int PageControlChange = 52;
        public const int PageAction = 53;
        public const int PageActionRef = 54;
        public const int PageActionArea = 55;
        public const int PageActionChange = 56;
        public const int PageView = 57;
        public const int PageViewChange = 58;
        public const int AnalysisView = 59;
        public const int AnalysisViewChange = 60;
        public const int EnumValue = 61;
        public const int OptionValue = 62;
        public const int DotNetAssembly = 63;
        public const int DotNetType = 64;
        /// <summary>
        /// EventSubscriber, 65, is the highest tag. A new case would take 66 and would need a case
        /// class reporting that number and an IsXxx literal equal to it.
        /// </summary>
        public const int EventSubscriber = 65;
    }
}
