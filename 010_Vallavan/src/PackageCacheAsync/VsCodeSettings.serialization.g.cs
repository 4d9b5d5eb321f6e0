using System;
using System.Text.Json;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace PackageCacheAsync
{
    internal static class SettingsLoaderClosures
    {[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static int UnusedCounter;static SettingsLoaderClosures(){global::Vallavan.Workspace.VsCodeSettingsSerializer.trace = new global::Vallavan.Basis.Trace<global::Vallavan.Workspace.VsCodeSettingsSerializer>(global::Vallavan.Basis.PrismActivitySources.activitySource);System.Threading.Volatile.Write(ref global::Vallavan.Workspace.VsCodeSettingsSerializer.initStage, 0);}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class ValidPathOrDefault:global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Microsoft.FSharp.Core.FSharpOption<global::System.String>>
{
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal ValidPathOrDefault()
{
}

public override global::Microsoft.FSharp.Core.FSharpOption<global::System.String>Invoke(global::System.String path)
{
if (String.IsNullOrWhiteSpace(path))
{
return global::Microsoft.FSharp.Core.FSharpOption<global::System.String>.Some(".");
}
if (global::Vallavan.FileSystem.PathSyntax.IsValidPath(path.AsSpan()))
{
return global::Microsoft.FSharp.Core.FSharpOption<global::System.String>.Some(path);
}
return null;
}
internal static readonly ValidPathOrDefault ValidPathOrDefaultInstance=new ValidPathOrDefault();}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class ParseFromMemory:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>
{public global::System.ReadOnlyMemory<global::System.Byte>memory;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal ParseFromMemory(global::System.ReadOnlyMemory<global::System.Byte>memory){this.memory=memory;}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
{
global::System.ReadOnlyMemory<global::System.Byte>memory=this.memory;
global::System.Text.Json.JsonDocument document=JsonDocument.Parse(
	memory, 
	new JsonDocumentOptions{
		CommentHandling=JsonCommentHandling.Skip, 
		AllowTrailingCommas=true});
return
global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Text.Json.JsonDocument, global::Vallavan.Workspace.VsCodeSettings>(
	document, 
	DocumentToSettingsAsync.SettingsFromDocumentInstance);}}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class DocumentToSettingsAsync:global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonDocument, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>
{
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal DocumentToSettingsAsync()
{
}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::System.Text.Json.JsonDocument document)
=>
global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Workspace.VsCodeSettings>(
	new SettingsValueReturn(new global::Vallavan.Workspace.VsCodeSettings(global::Vallavan.Workspace.VsCodeSettingsSerializer.parsePaths(document.RootElement))));internal static readonly DocumentToSettingsAsync SettingsFromDocumentInstance=new DocumentToSettingsAsync();}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class SettingsValueReturn:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>, global::Microsoft.FSharp.Control.AsyncReturn>
{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Vallavan.Workspace.VsCodeSettings value;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsValueReturn(global::Vallavan.Workspace.VsCodeSettings value){this.value=value;}

public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>ctxt)
=>
global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>.Success(ctxt, value);}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class UnitSuccess:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
{
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal UnitSuccess()
{
}

public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>ctxt)
=>
global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);internal static readonly UnitSuccess UnitSuccessInstance=new UnitSuccess();}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class StreamHolder:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
{public global::System.IO.FileStream stream;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal StreamHolder(global::System.IO.FileStream stream){this.stream=stream;}
public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar){stream?.Dispose();return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class UnitCompletionContinuation<TValue, TError, TCancel> : global::Microsoft.FSharp
.Core
.FSharpFunc
<global::Microsoft
.FSharp
.Core
.Unit, global::Microsoft
.FSharp
.Core
.Unit>
where TError : global::System.Exception{[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal UnitCompletionContinuation(global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult, global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2){this.compResult=compResult;this.tupledArg0=tupledArg0;this.tupledArg1=tupledArg1;this.tupledArg2=tupledArg2;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.HandleChoices<TValue, TError, TCancel, global::System.Exception, global::System.Exception>(
	this.compResult, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3(
		null), 
	this.tupledArg0, 
	this.tupledArg1, 
	this.tupledArg2);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class ExceptionContinuation<TValue, TError, TCancel> : global::Microsoft.FSharp
.Core
.FSharpFunc
<global::System.Exception, global::Microsoft
.FSharp
.Core
.Unit>
where TError : global::System.Exception{[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal ExceptionContinuation(global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult, global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2){this.compResult=compResult;this.tupledArg0=tupledArg0;this.tupledArg1=tupledArg1;this.tupledArg2=tupledArg2;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.HandleChoices<TValue, TError, TCancel, global::System.Exception, global::System.Exception>(
	this.compResult, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3(
		exn), 
	this.tupledArg0, 
	this.tupledArg1, 
	this.tupledArg2);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class CancelledContinuation<TValue, TError, TCancel> : global::Microsoft.FSharp
.Core
.FSharpFunc
<global::System.OperationCanceledException, global::Microsoft
.FSharp
.Core
.Unit>
where TError : global::System.Exception{[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1;
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal CancelledContinuation(global::Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>compResult, global::Microsoft.FSharp.Core.FSharpFunc<TValue, global::Microsoft.FSharp.Core.Unit>tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit>tupledArg2){this.compResult=compResult;this.tupledArg0=tupledArg0;this.tupledArg1=tupledArg1;this.tupledArg2=tupledArg2;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.HandleChoices<TValue, TError, TCancel, global::System.Exception, global::System.OperationCanceledException>(
	this.compResult, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(
		exn), 
	this.tupledArg0, 
	this.tupledArg1, 
	this.tupledArg2);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class SettingsSuccessContinuation:global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsSuccessContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel){this.compensation=compensation;this.onNext=onNext;this.onError=onError;this.onCancel=onCancel;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Workspace.VsCodeSettings x)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.StartWithCompensation<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>(
	this.compensation, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3(
		x), 
	this.onNext, 
	this.onError, 
	this.onCancel);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class SettingsErrorContinuation:global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsErrorContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel){this.compensation=compensation;this.onNext=onNext;this.onError=onError;this.onCancel=onCancel;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.StartWithCompensation<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>(
	this.compensation, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(
		exn), 
	this.onNext, 
	this.onError, 
	this.onCancel);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class SettingsCancelContinuation:global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsCancelContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel){this.compensation=compensation;this.onNext=onNext;this.onError=onError;this.onCancel=onCancel;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
{
global::App.PackageCacheMessages.AsyncChoiceHandling.StartWithCompensation<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>(
	this.compensation, 
	global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Workspace.VsCodeSettings, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(
		exn), 
	this.onNext, 
	this.onError, 
	this.onCancel);
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class StartWithContinuationsHandler:global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit>{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::System.Threading.CancellationToken ct;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal StartWithContinuationsHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation, global::System.Threading.CancellationToken ct){this.computation=computation;this.compensation=compensation;this.ct=ct;}

public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>tupledArg)
{
global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings, global::Microsoft.FSharp.Core.Unit>onNext=tupledArg.Item1;
global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>onError=tupledArg.Item2;
global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>onCancel=tupledArg.Item3;
FSharpAsync.StartWithContinuations<global::Vallavan.Workspace.VsCodeSettings>(
	this.computation, 
	new SettingsSuccessContinuation(this.compensation, onNext, onError, onCancel), 
	new SettingsErrorContinuation(this.compensation, onNext, onError, onCancel), 
	new SettingsCancelContinuation(this.compensation, onNext, onError, onCancel), 
	FSharpOption<global::System.Threading.CancellationToken>.Some(
		this.ct));
return null;}}[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Serializable]
internal sealed class CancellableComputation:global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal CancellableComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation){this.computation=computation;this.compensation=compensation;}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::System.Threading.CancellationToken ct)
=>
FSharpAsync.FromContinuations<global::Vallavan.Workspace.VsCodeSettings>(
	global::App.PackageCacheMessages.AsyncChoiceHandling.CreateCompensatedWorkflow(
		this.computation, 
		this.compensation, 
		ct));}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class BindCancellationToken:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>, global::Microsoft.FSharp.Control.AsyncReturn>
{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken>computation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>binder;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal BindCancellationToken(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken>computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>binder){this.computation=computation;this.binder=binder;}

public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>ctxt)
=>
global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.Workspace.VsCodeSettings, global::System.Threading.CancellationToken>(
	ctxt, 
	this.computation, 
	this.binder);}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class DelayedComputation:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>
{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal DelayedComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation){this.computation=computation;this.compensation=compensation;}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
=>
global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Workspace.VsCodeSettings>(
	new BindCancellationToken(
		FSharpAsync.CancellationToken, 
		new CancellableComputation(this.computation, this.compensation)));}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class SettingsFileLoader:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>
{public global::Vallavan.FileSystem.FilePath path;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsFileLoader(global::Vallavan.FileSystem.FilePath path){this.path=path;}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
{
global::System.IO.FileStream stream=global::System.IO.File.OpenRead(
	this.path.Name);
global::System.Text.Json.JsonDocument document=JsonDocument.Parse(
	stream, 
	new JsonDocumentOptions{
		CommentHandling=JsonCommentHandling.Skip, 
		AllowTrailingCommas=true});
global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>computation=global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder
	.Using<global::System.Text.Json.JsonDocument, global::Vallavan.Workspace.VsCodeSettings>(
		document, 
		DocumentToSettingsLoader.DocumentToSettingsLoaderInstance);
global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>compensation=global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder
	.Delay<global::Microsoft.FSharp.Core.Unit>(
		new StreamHolder(stream));
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder
	.Delay<global::Vallavan.Workspace.VsCodeSettings>(
		new DelayedComputation(computation, compensation));}}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class DocumentToSettingsLoader:global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonDocument, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>>
{
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal DocumentToSettingsLoader()
{
}

public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings>Invoke(global::System.Text.Json.JsonDocument document)
=>
global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Workspace.VsCodeSettings>(
	new SettingsSuccessReturn(new global::Vallavan.Workspace.VsCodeSettings(global::Vallavan.Workspace.VsCodeSettingsSerializer.parsePaths(document.RootElement))));internal static readonly DocumentToSettingsLoader DocumentToSettingsLoaderInstance=new DocumentToSettingsLoader();}[System.Runtime.CompilerServices.CompilerGenerated]
[System.Serializable]
internal sealed class SettingsSuccessReturn:global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>, global::Microsoft.FSharp.Control.AsyncReturn>
{[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Vallavan.Workspace.VsCodeSettings value;
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.Diagnostics.DebuggerNonUserCode]
internal SettingsSuccessReturn(global::Vallavan.Workspace.VsCodeSettings value){this.value=value;}

public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>ctxt)
=>
global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Workspace.VsCodeSettings>.Success(ctxt, value);}}
}
