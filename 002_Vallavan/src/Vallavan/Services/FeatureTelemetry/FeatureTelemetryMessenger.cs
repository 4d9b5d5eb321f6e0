/*
 * Wraps an IMessenger so telemetry messages are sent and registered under one token. Token
 * equality makes every token instance name the same channel. Default hands out the shared
 * instance, but fails through FailStaticInit while euu, read with Volatile.Read, is below 2.
 */
using System;
using System.Threading;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>The channel token that keeps telemetry messages apart from the messenger's other traffic.</summary>
[Serializable]
public sealed class FeatureTelemetryToken : IEquatable<FeatureTelemetryToken>
{
    internal FeatureTelemetryToken() { }

    internal static readonly FeatureTelemetryToken jvr = new();

    /// <summary>
    /// Any non-null token equals any other and all hash to 0, so the messenger treats every
    /// instance as one channel.
    /// </summary>
    public bool Equals(FeatureTelemetryToken other) => other is not null;

    public override bool Equals(object obj) => obj is FeatureTelemetryToken;

    public override int GetHashCode() => 0;
}

/// <summary>
/// Carries FeatureTelemetryPrismMessage from FeatureTelemetry.Trigger to the registered collectors
/// over an IMessenger, on the telemetry token. Default is built by Telemetry.MessengerBootstrap.
/// </summary>
[Serializable]
public sealed class FeatureTelemetryMessenger
{
    internal static FeatureTelemetryToken token;
    internal static int euu;
    internal static FeatureTelemetryMessenger instance;

    internal IMessenger messenger;

    static FeatureTelemetryMessenger()
    {
        global::Telemetry.MessengerBootstrap.InitStage = 0;
        _ = global::Telemetry.MessengerBootstrap.InitStage;
    }

    public FeatureTelemetryMessenger(IMessenger messenger)
    {
        this.messenger = messenger;
    }

    public static FeatureTelemetryMessenger Default
    {
        get
        {
            // Volatile.Read makes a value stored by another thread visible here.
            if (Volatile.Read(ref euu) < 2)
            {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
            return instance;
        }
    }

    public void Send(FeatureTelemetryPrismMessage message)
    {
        messenger.Send<FeatureTelemetryPrismMessage, FeatureTelemetryToken>(message, token);
    }

    public void Register<TRecipient>(TRecipient recipient) where TRecipient : class, IRecipient<FeatureTelemetryPrismMessage>
    {
        // Only messages sent with an equal token reach the recipient, and Send always uses the
        // same token field.
        messenger.Register<FeatureTelemetryPrismMessage, FeatureTelemetryToken>(recipient, token);
    }
}
