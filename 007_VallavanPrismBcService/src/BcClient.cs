/*
 * Models the outcome of an HTTP call that returns a string, and the errors a service client
 * reports, as tagged class hierarchies with value equality. StringResponse holds one of four
 * cases: a success string, an HttpResponseMessage, a TaskCanceledException or an
 * HttpRequestException. Each case subclass passes its tag, 0 to 3, to the base constructor, and
 * equality and hashing check or mix that tag before the case's single payload. ServiceError is a
 * public five-case counterpart. Its static New methods build the cases and its Is properties test
 * the tag; its ordering checks nulls and tags first, while its hashing and equality hand a
 * non-null receiver straight to static helpers on BcServiceClient.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Control;
using IcedTasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
internal abstract partial class StringResponse : global::System.IEquatable<global::Vallavan.Prism.BcService.BcServiceClient.StringResponse>, global::System.Collections.IStructuralEquatable
{
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		// Builds the debugger text by formatting this instance with FSharp.Core's structured %A
		// printing. The DebuggerDisplay attribute on each case class calls it with nq, so the text
		// appears without surrounding quotes.
		return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.StringResponse, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.StringResponse, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
	}

	/// <summary>
	/// Lists this object's members by name. The text is for reading, not for parsing.
	/// </summary>
	public override string ToString()
	{
		// Gives only the case name, never the payload. A Success holding any string prints
		// "StringResponse.Success", and a ConnectionFailure prints
		// "StringResponse.ConnectionFailure".
		return $"StringResponse.{this.GetType().Name}";
	}

	/// <summary>
	/// Adds a fixed seed, the payload hash and a tag term (tag &lt;&lt; 6) + (tag &gt;&gt; 2), so
	/// equal payloads in different cases still tend to hash apart. For tags 0 to 3 the tag term is
	/// 0, 64, 128 and 192. A Success whose string hashes to 10 gives -1640531527 + 10 + 0 =
	/// -1640531517.
	/// </summary>
	public int GetHashCode(global::System.Collections.IEqualityComparer comp)
	{
		int hash;
		if (this == null)
		{
			return 0;
		}
		global::Vallavan.Prism.BcService.BcServiceClient.StringResponse stringResponse = this;
		int tagValue = 0;
		// Each subclass fixes its tag in its constructor, and the cast in every branch relies on
		// that pairing of tag and subclass.
		switch (stringResponse.Tag)
		{
		case 0:
		{
			global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success success = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success)stringResponse;
			tagValue = 0;
			int hashSeed = -1640531527;
			string item = success.item;
			// Success hashes its string with string.GetHashCode instead of comp. A null string
			// adds 0, so Success(null) hashes to the seed alone.
			hash = hashSeed + ((item == null) ? 0 : item.GetHashCode()) + ((tagValue << 6) + (tagValue >> 2));
			break;
		}
		case 1:
		{
			global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure httpFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure)stringResponse;
			tagValue = 1;
			// Non-string payloads go through FSharp.Core generic hashing with the supplied
			// comparer. HttpFailure's tag term is (1 << 6) + (1 >> 2) = 64 + 0.
			hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Net.Http.HttpResponseMessage>(comp, httpFailure.item) + ((tagValue << 6) + (tagValue >> 2)));
			break;
		}
		case 2:
		{
			global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure timeoutFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure)stringResponse;
			tagValue = 2;
			// TimeoutFailure's tag term is (2 << 6) + (2 >> 2) = 128 + 0.
			hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Threading.Tasks.TaskCanceledException>(comp, timeoutFailure.item) + ((tagValue << 6) + (tagValue >> 2)));
			break;
		}
		default:
		{
			// Any tag other than 0, 1 or 2 reaches this branch and is cast to ConnectionFailure,
			// which is built with tag 3. A new case with another tag needs its own branch here, or
			// this cast throws InvalidCastException.
			global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure connectionFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure)stringResponse;
			tagValue = 3;
			// ConnectionFailure's tag term is (3 << 6) + (3 >> 2) = 192 + 0.
			hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Net.Http.HttpRequestException>(comp, connectionFailure.item) + ((tagValue << 6) + (tagValue >> 2)));
			break;
		}
		}
		return hash;
	}

	public sealed override int GetHashCode()
	{
		// Routes through the comparer overload with FSharp.Core's GenericEqualityComparer, so a
		// plain hash-based container gets the same tag-and-payload hash.
		return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Compares two instances case by case. Differing tags give false before any payload is read,
	/// and only matching tags reach a cast and a payload comparison. This overload passes comp on
	/// to the payload comparison, matching how GetHashCode(comp) hashes.
	/// </summary>
	internal bool Equals(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse obj, global::System.Collections.IEqualityComparer comp)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int thisTag = this._tag;
				int otherTag = obj._tag;
				// The tags are compared before any cast, so one case is never cast to another
				// case's type.
				if (thisTag == otherTag)
				{
					switch (this.Tag)
					{
					case 0:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success success = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success success2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success)obj;
						// Success payloads are compared with String.Equals(string, string), an
						// ordinal comparison in which two nulls are equal and a null against a
						// non-null string is not.
						return global::System.String.Equals(success.item, success2.item);
					}
					case 1:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure httpFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure httpFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure)obj;
						// Response messages are compared through FSharp.Core generic equality
						// using the supplied comparer.
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Net.Http.HttpResponseMessage>(comp, httpFailure.item, httpFailure2.item);
					}
					case 2:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure timeoutFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure timeoutFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure)obj;
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Threading.Tasks.TaskCanceledException>(comp, timeoutFailure.item, timeoutFailure2.item);
					}
					default:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure connectionFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure connectionFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure)obj;
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Net.Http.HttpRequestException>(comp, connectionFailure.item, connectionFailure2.item);
					}
					}
				}
				else
				{
					// Two different cases are never equal, whatever their payloads hold.
					bool result = false;
					return result;
				}
			}
			else
			{
				// A non-null receiver never equals a null argument.
				bool result = false;
				return result;
			}
		}
		else
		{
			bool result = obj == null;
			return result;
		}
	}

	/// <summary>
	/// Accepts any object. The as cast turns a null or non-StringResponse argument into null, which
	/// returns false without reaching the typed overload.
	/// </summary>
	public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
	{
		object candidate = obj;
		global::Vallavan.Prism.BcService.BcServiceClient.StringResponse stringResponse = candidate as global::Vallavan.Prism.BcService.BcServiceClient.StringResponse;
		return stringResponse != null && this.Equals(stringResponse, comp);
	}

	/// <summary>
	/// Follows the same tag-then-payload rule as the comparer overload. Here non-string payloads
	/// use FSharp.Core ER equality with no comparer, and Success still compares its strings
	/// ordinally.
	/// </summary>
	public bool Equals(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int thisTag = this._tag;
				int otherTag = obj._tag;
				if (thisTag == otherTag)
				{
					switch (this.Tag)
					{
					case 0:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success success = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success success2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success)obj;
						return global::System.String.Equals(success.item, success2.item);
					}
					case 1:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure httpFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure httpFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure)obj;
						// Both response messages go to GenericEqualityERIntrinsic directly, with
						// no comparer argument.
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Net.Http.HttpResponseMessage>(httpFailure.item, httpFailure2.item);
					}
					case 2:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure timeoutFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure timeoutFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure)obj;
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Threading.Tasks.TaskCanceledException>(timeoutFailure.item, timeoutFailure2.item);
					}
					default:
					{
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure connectionFailure = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure)this;
						global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure connectionFailure2 = (global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure)obj;
						return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Net.Http.HttpRequestException>(connectionFailure.item, connectionFailure2.item);
					}
					}
				}
				else
				{
					bool result = false;
					return result;
				}
			}
			else
			{
				bool result = false;
				return result;
			}
		}
		else
		{
			bool result = obj == null;
			return result;
		}
	}

	/// <summary>
	/// Same pattern as Equals(object, comp), but it ends in the IEquatable overload. Being sealed,
	/// it keeps equality across all four cases defined here, consistent with the sealed
	/// GetHashCode.
	/// </summary>
	public sealed override bool Equals(object obj)
	{
		object candidate = obj;
		global::Vallavan.Prism.BcService.BcServiceClient.StringResponse stringResponse = candidate as global::Vallavan.Prism.BcService.BcServiceClient.StringResponse;
		return stringResponse != null && this.Equals(stringResponse);
	}

	/// <summary>
	/// Success is case 0 and holds a single string payload, which may be null. The raw field is
	/// hidden from the debugger and shown through SuccessDebugView.Item instead.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.SuccessDebugView))]
	[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
	internal class Success : global::Vallavan.Prism.BcService.BcServiceClient.StringResponse
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal readonly string item;

		/// <summary>
		/// DynamicDependency keeps StringResponse's fields and properties from being removed when
		/// the assembly is trimmed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal Success(string item) : base(0)
		{
			this.item = item;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
		internal string Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	/// <summary>
	/// HttpFailure is case 1. It carries the HttpResponseMessage object itself, so holding this
	/// case also holds that response and whatever content it still has.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailureDebugView))]
	[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
	internal class HttpFailure : global::Vallavan.Prism.BcService.BcServiceClient.StringResponse
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal readonly global::System.Net.Http.HttpResponseMessage item;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal HttpFailure(global::System.Net.Http.HttpResponseMessage item) : base(1)
		{
			this.item = item;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
		internal global::System.Net.Http.HttpResponseMessage Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	/// <summary>
	/// TimeoutFailure is case 2 and wraps the TaskCanceledException passed to its constructor.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailureDebugView))]
	[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
	internal class TimeoutFailure : global::Vallavan.Prism.BcService.BcServiceClient.StringResponse
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal readonly global::System.Threading.Tasks.TaskCanceledException item;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal TimeoutFailure(global::System.Threading.Tasks.TaskCanceledException item) : base(2)
		{
			this.item = item;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
		internal global::System.Threading.Tasks.TaskCanceledException Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	/// <summary>
	/// ConnectionFailure is case 3, the highest StringResponse tag, and is the case the default
	/// branches above cast to. It wraps an HttpRequestException.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailureDebugView))]
	[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
	internal class ConnectionFailure : global::Vallavan.Prism.BcService.BcServiceClient.StringResponse
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal readonly global::System.Net.Http.HttpRequestException item;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ConnectionFailure(global::System.Net.Http.HttpRequestException item) : base(3)
		{
			this.item = item;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
		internal global::System.Net.Http.HttpRequestException Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	/// <summary>
	/// The debugger builds this proxy through the DebuggerTypeProxy attribute on Success. It holds
	/// the inspected instance and shows its payload as Item, since the field itself is marked never
	/// browsable.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal class SuccessDebugView
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success _obj;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public SuccessDebugView(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.Success _obj)
		{
			// The proxy keeps a reference to the instance, so Item always reads the live payload.
			this._obj = _obj;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
		public string Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}

	/// <summary>
	/// Debugger proxy for HttpFailure. It exposes the wrapped response message as Item so its
	/// members can be expanded in a watch window.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal class HttpFailureDebugView
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure _obj;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public HttpFailureDebugView(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.HttpFailure _obj)
		{
			this._obj = _obj;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
		public global::System.Net.Http.HttpResponseMessage Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}

	/// <summary>
	/// Debugger proxy for TimeoutFailure. It exposes the wrapped cancellation exception as Item.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal class TimeoutFailureDebugView
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure _obj;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public TimeoutFailureDebugView(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.TimeoutFailure _obj)
		{
			this._obj = _obj;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
		public global::System.Threading.Tasks.TaskCanceledException Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}

	/// <summary>
	/// Debugger proxy for ConnectionFailure. It exposes the wrapped request exception as Item.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal class ConnectionFailureDebugView
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		internal global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure _obj;

		[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse))]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public ConnectionFailureDebugView(global::Vallavan.Prism.BcService.BcServiceClient.StringResponse.ConnectionFailure _obj)
		{
			this._obj = _obj;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
		public global::System.Net.Http.HttpRequestException Item
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}
}

[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract partial class ServiceError : global::System.IEquatable<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
	/// <summary>
	/// ServiceError has five cases: ConnectionError 0, Timeout 1, HttpError 2, NotFound 3 and
	/// AuthenticationError 4. The constructor fixes this tag, and it drives the Is properties, Tag
	/// and the ordering between cases.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal readonly int _tag;

	[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.BcService.BcServiceClient.ServiceError))]
	[global::System.Diagnostics.DebuggerNonUserCode]
	internal ServiceError(int _tag)
	{
		this._tag = _tag;
	}

	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public static global::Vallavan.Prism.BcService.BcServiceClient.ServiceError NewConnectionError(string item)
	{
		return new global::Vallavan.Prism.BcService.BcServiceClient.ServiceError.ConnectionError(item);
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public bool IsConnectionError
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			// Each Is property tests only the tag. Exactly one of the five is true for any
			// instance.
			return this.Tag == 0;
		}
	}

	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public static global::Vallavan.Prism.BcService.BcServiceClient.ServiceError NewTimeout(string item)
	{
		return new global::Vallavan.Prism.BcService.BcServiceClient.ServiceError.Timeout(item);
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public bool IsTimeout
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return this.Tag == 1;
		}
	}

	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public static global::Vallavan.Prism.BcService.BcServiceClient.ServiceError NewHttpError(global::System.Net.HttpStatusCode _status, string _prase)
	{
		return new global::Vallavan.Prism.BcService.BcServiceClient.ServiceError.HttpError(_status, _prase);
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public bool IsHttpError
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return this.Tag == 2;
		}
	}

	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public static global::Vallavan.Prism.BcService.BcServiceClient.ServiceError NewNotFound(string item)
	{
		return new global::Vallavan.Prism.BcService.BcServiceClient.ServiceError.NotFound(item);
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public bool IsNotFound
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return this.Tag == 3;
		}
	}

	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public static global::Vallavan.Prism.BcService.BcServiceClient.ServiceError NewAuthenticationError(string item)
	{
		return new global::Vallavan.Prism.BcService.BcServiceClient.ServiceError.AuthenticationError(item);
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public bool IsAuthenticationError
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return this.Tag == 4;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public int Tag
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _tag;
		}
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	[global::System.Diagnostics.DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		// Formats this instance with FSharp.Core %A printing for DebuggerDisplay, in the same way
		// as StringResponse's display method.
		return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		// Uses %+A structured printing, so the text shows the case name and its payload values.
		// StringResponse.ToString shows the case name only.
		return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Prism.BcService.BcServiceClient.ServiceError, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Prism.BcService.BcServiceClient.ServiceError>("%+A")).Invoke(this);
	}

	/// <summary>
	/// A null receiver sorts before any instance, and two nulls compare equal. Different cases
	/// order by tag difference, so Timeout (1) against AuthenticationError (4) gives -3 and cases
	/// sort in factory order. With tags from 0 to 4 the subtraction cannot overflow. Same-case
	/// payloads are ordered by CompareServiceErrorsGeneric.
	/// </summary>
	public int CompareTo(global::Vallavan.Prism.BcService.BcServiceClient.ServiceError obj)
	{
		if (this == null)
		{
			return obj != null ? -1 : 0;
		}
		if (obj == null)
		{
			return 1;
		}
		int thisTag = this._tag;
		int otherTag = obj._tag;
		if (thisTag != otherTag)
		{
			return thisTag - otherTag;
		}
		return global::Vallavan.Prism.BcService.BcServiceClient.CompareServiceErrorsGeneric(this, obj);
	}

	public int CompareTo(object obj)
	{
		// The direct cast means a non-ServiceError argument throws InvalidCastException. A null
		// argument casts to null and then compares as 1.
		return this.CompareTo((global::Vallavan.Prism.BcService.BcServiceClient.ServiceError)obj);
	}

	/// <summary>
	/// Follows the same null and tag rules as CompareTo(ServiceError). Same-case payloads go to
	/// CompareServiceErrorsOrdinal, and comp is not passed on to it.
	/// </summary>
	public int CompareTo(object obj, global::System.Collections.IComparer comp)
	{
		global::Vallavan.Prism.BcService.BcServiceClient.ServiceError other = (global::Vallavan.Prism.BcService.BcServiceClient.ServiceError)obj;
		if (this == null)
		{
			return other != null ? -1 : 0;
		}
		if (other == null)
		{
			return 1;
		}
		int thisTag = this._tag;
		int otherTag = other._tag;
		if (thisTag != otherTag)
		{
			// As in the typed overload, different cases order by tag; NotFound (3) against
			// ConnectionError (0) gives 3.
			return thisTag - otherTag;
		}
		return global::Vallavan.Prism.BcService.BcServiceClient.CompareServiceErrorsOrdinal(this, other);
	}

	/// <summary>
	/// A null receiver hashes to 0. Otherwise the whole hash comes from HashServiceError, which
	/// receives only the instance, not comp.
	/// </summary>
	public int GetHashCode(global::System.Collections.IEqualityComparer comp)
	{
		if (this == null)
		{
			return 0;
		}
		return global::Vallavan.Prism.BcService.BcServiceClient.HashServiceError(this);
	}

	public sealed override int GetHashCode()
	{
		// Routes through the comparer overload, so both GetHashCode forms return the same value
		// for an instance.
		return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// A null receiver equals only null. Otherwise both values go to ServiceErrorsEqual, a null obj
	/// included, and no tag check is made here before that call.
	/// </summary>
	public bool Equals(global::Vallavan.Prism.BcService.BcServiceClient.ServiceError obj, global::System.Collections.IEqualityComparer comp)
	{
		if (this == null)
		{
			return obj == null;
		}
		return global::Vallavan.Prism.BcService.BcServiceClient.ServiceErrorsEqual(this, obj);
	}
}
    }
}
