/*
 * Defines fifteen nested subclasses of TypeDefinition with the same shape. Each one stores an
 * immutable array of Position values given to its internal constructor and exposes that array
 * through a read-only Item property. Each constructor passes its own integer to the TypeDefinition
 * base constructor, running from 112 through 126 in declaration order. The subclasses therefore
 * differ only in that number and in their type. Because the constructors are internal, only code
 * in this assembly can create instances, while other code can read Item.
 */
using System.Collections.Immutable;

namespace Vallavan.Syntax 
{
	public partial class TypeDefinition
	{
		public class TypeIsolationLevel : TypeDefinition
		{
			/// <summary>
			/// The field is readonly and ImmutableArray cannot be resized or have its slots
			/// replaced, so the sequence set at construction stays fixed for the object's lifetime.
			/// </summary>
			internal readonly ImmutableArray<Position> item;
			/// <summary>
			/// A default ImmutableArray is not rejected here, and Length or enumeration on a
			/// default array throws, so callers should pass an initialized array, which may be
			/// empty.
			/// </summary>
			internal TypeIsolationLevel(ImmutableArray<Position> item) : base(112) { this.item = item; }
			/// <summary>
			/// ImmutableArray is a struct wrapper, so returning it copies only the wrapper and
			/// every caller sees the same backing elements.
			/// </summary>
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypePromptMode : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypePromptMode(ImmutableArray<Position> item) : base(113) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeFileUpload : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeFileUpload(ImmutableArray<Position> item) : base(114) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeCookie : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeCookie(ImmutableArray<Position> item) : base(115) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypePageStyle : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypePageStyle(ImmutableArray<Position> item) : base(116) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeReportLayoutType : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			/// <summary>
			/// Follows the same pattern with 117; the number passed to base is the only stored
			/// value, besides Item, that separates it from its siblings.
			/// </summary>
			internal TypeReportLayoutType(ImmutableArray<Position> item) : base(117) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeTestAction : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeTestAction(ImmutableArray<Position> item) : base(118) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeTestField : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeTestField(ImmutableArray<Position> item) : base(119) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeTestFilter : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeTestFilter(ImmutableArray<Position> item) : base(120) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeTestPart : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeTestPart(ImmutableArray<Position> item) : base(121) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeRequestPage : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeRequestPage(ImmutableArray<Position> item) : base(122) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeSecurityOperationResult : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeSecurityOperationResult(ImmutableArray<Position> item) : base(123) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeAuditCategory : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeAuditCategory(ImmutableArray<Position> item) : base(124) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeDataSourceContext : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			internal TypeDataSourceContext(ImmutableArray<Position> item) : base(125) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
		
		public class TypeTestHandlerContext : TypeDefinition
		{
			internal readonly ImmutableArray<Position> item;
			/// <summary>
			/// Passes 126, the last in the run, so a subclass added after it would take 127 to keep
			/// the numbers contiguous.
			/// </summary>
			internal TypeTestHandlerContext(ImmutableArray<Position> item) : base(126) { this.item = item; }
			public ImmutableArray<Position> Item => item;
		}
	}
}
