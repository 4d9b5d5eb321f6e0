using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Net.Http;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Vallavan.Net {
  public static class Network {
    [DllImport("shlwapi.dll", EntryPoint = "PathIsNetworkPathW", CharSet = CharSet.Unicode)]
    internal static extern bool PathIsNetworkPathNative(string pszPath);

    static FSharpAsyncBuilder AsyncBuilder => ExtraTopLevelOperators.DefaultAsyncBuilder;

    static FSharpFunc<T, TResult> Fun<T, TResult>(Converter<T, TResult> f) => FSharpFunc<T, TResult>.FromConverter(f);

    static FSharpAsync<T> Delay<T>(Func<FSharpAsync<T>> body) =>
      AsyncBuilder.Delay(Fun<Unit, FSharpAsync<T>>(unitVar => body()));

    /// <summary>
    /// Returns true if the given path is a network location
    /// </summary>
    public static bool PathIsNetworkPath(string path) {
      // Off Windows, paths are never reported as network paths.
      if(OperatingSystem.IsWindows()) {
        return PathIsNetworkPathNative(path);
      } else {
        return false;
      }
    }

    /// Returns true if the given interface is up
    public static bool isNetworkInterfaceUp(NetworkInterface networkInterface) {
      return networkInterface.OperationalStatus == OperationalStatus.Up
        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback
        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel;
    }

    public static bool hasNetworkTraffic(NetworkInterface networkInterface) {
      var allInterface = networkInterface.GetIPStatistics();
      var ipv4Interface = networkInterface.GetIPv4Statistics();

      // Interface is using ipv4 to communicate
      if(ipv4Interface.BytesReceived > 0 && ipv4Interface.BytesSent > 0) {
        return true;
      }

      // Interface is using ipv6 to communicate
      if(allInterface.BytesReceived > 0 && allInterface.BytesSent > 0) {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Unsorted sequences of network interfaces that may communicate with the internet.
    /// </summary>
    public static IEnumerable<NetworkInterface> internetCandidateNetworkInterfaces() {
      // When the system reports no network, no interface is listed at all.
      if(NetworkInterface.GetIsNetworkAvailable()) {
        foreach(var networkInterface in NetworkInterface.GetAllNetworkInterfaces()) {
          if(isNetworkInterfaceUp(networkInterface) && hasNetworkTraffic(networkInterface)) {
            yield return networkInterface;
          }
        }
      }
    }

    /// <summary>
    /// IsEmpty stops at the first match, so interface statistics are read only until one candidate
    /// is found.
    /// </summary>
    public static bool hasInternetCandidateNetworkInterfaces() => !SeqModule.IsEmpty(internetCandidateNetworkInterfaces());

    /// <summary>
    /// Sequence of active mac addresses
    /// </summary>
    public static IEnumerable<PhysicalAddress> getActiveMacAddresses() {
      foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces()) {
        // Only operational status is checked here, so loopback and tunnel interfaces can be
        // returned, unlike isNetworkInterfaceUp.
        if (networkInterface.OperationalStatus == OperationalStatus.Up) {
          yield return networkInterface.GetPhysicalAddress();
        }
      }
    }

    /// <summary>
    /// Any failure while listing interfaces gives null rather than an exception.
    /// </summary>
    public static PhysicalAddress? getFirstActiveMacAddress() {
      try {
        var addresses = SeqModule.ToList(SeqModule.Truncate(1, getActiveMacAddresses()));
        // A one-element F# list has an empty tail, never a null one, so TailOrNull is null only
        // for the empty list, meaning no interface was up.
        if(addresses.TailOrNull == null) {
          return null;
        }
        return addresses.Head;
      } catch(Exception) {
        return null;
      }
    }

    public static string? getMachineID() {
      var macAddress = getFirstActiveMacAddress();
      if(macAddress != null) {
        try {
          // Hashing the text form of the MAC address means the same address always gives the same
          // 40-character hex ID, since SHA1 gives 20 bytes.
          var macAddressAsBytesInUTF8 = System.Text.Encoding.ASCII.GetBytes(macAddress.ToString());
          return Convert.ToHexString(SHA1.HashData(macAddressAsBytesInUTF8));
        } catch(Exception) {
          return null;
        }
      } else {
        return null;
      }
    }

    public static IEnumerable<ushort> FullPortRange => AgentRuntime.PortSources.NetworkPorts;

    internal static IEnumerable<ushort> FirstPortSubrange => AgentRuntime.PortSources.AllPorts;

    internal static IEnumerable<ushort> SecondPortSubrange => AgentRuntime.PortSources.KnownPorts;

    /// <summary>
    /// Sequence of sockets in use by this local machine.
    /// </summary>
    public static FSharpSet<ushort> getPortsWithListeners() {
      var props = IPGlobalProperties.GetIPGlobalProperties();

      // TCP and UDP listeners share one set, so a port held by either protocol counts as taken and
      // duplicates collapse.
      return new FSharpSet<ushort>((from addr in props.GetActiveTcpListeners()
              select (ushort)addr.Port).Concat(from addr in props.GetActiveUdpListeners()
                                        select (ushort)addr.Port));
    }

    /// <summary>
    /// Tries to find an available port by excluding all ports registered
    /// via getPortsWithListeners. Whether to use the randomized version or
    /// the sequential one depends on your intent.
    ///
    /// WARNING: because of how TCP state machine protocol release ports,
    /// this may not give an exact answer on whether you will be successful at
    /// retrieving a free port.
    ///
    /// See the remark section of:
    /// https://learn.microsoft.com/en-us/dotnet/api/system.net.ipglobalproperties.getactivetcplisteners?view=net-8.0
    /// Use free port with caution.
    /// </summary>
    public static FSharpOption<ushort> tryFindFreePortInRange(IEnumerable<ushort> range, FSharpOption<Random> random) {
      // The listener snapshot is taken once per call; a port may be taken between this check and
      // its use.
      var ports = getPortsWithListeners();
      FSharpFunc<ushort, bool> predport = Fun<ushort, bool>(port => !ports.Contains(port));

      IEnumerable<ushort> seq;

      // Null is the F# None here, so a null option means ports are tried in the order of the
      // range.
      if(random != null) {
        seq = Vallavan.Basis.Seq.orderByRandom(random.Value, range);
      } else {
        seq = range;
      }

      // Gives None when every port in the range has a listener or the range is empty.
      return SeqModule.TryFind(predport, seq);
    }

    /// <summary>
    /// Try to find the next available port in a sequential sequence of numbers.
    /// </summary>
    public static FSharpOption<ushort> tryFindSequentialFreePort() =>
      Network.tryFindFreePortInRange(Network.FullPortRange, null);

    /// <summary>
    /// Try to find a random port by scrambling the list of numbers.
    /// </summary>
    public static FSharpOption<ushort> tryFindRandomFreePort(Random random) =>
      Network.tryFindFreePortInRange(Network.FullPortRange, FSharpOption<Random>.Some(random));

    /// <summary>
    /// Any exception from the HTTP request or the ping, including a non-success status code or a
    /// failed ping status, becomes false, so callers only ever see true or false.
    /// </summary>
    public static FSharpAsync<bool> hasInternetConnectionAsync(InternetRequest target) =>
      Delay(() => AsyncBuilder.TryWith(
        Delay(() => {
          FSharpAsync<Unit> request;
          if(target is InternetRequest.Http http) {
            request = Network.SendHttpRequestAsync(http.Item2, http.Item1);
          } else {
            request = Network.PingAndCheckStatus(((InternetRequest.Ping)target).Item);
          }
          return AsyncBuilder.Bind(request, Fun<Unit, FSharpAsync<bool>>(unitVar => AsyncBuilder.Return(true)));
        }),
        Fun<Exception, FSharpAsync<bool>>(x => AsyncBuilder.Return(false))));

    public static FSharpAsync<ConnectionKind> checkConnectionAsync(FSharpList<InternetRequest> requests) =>
      Delay(() => {
        // Shared mutable state across the async steps; the steps of For run one after another, so
        // no two writes race.
        var result = ConnectionKind.Unconnected;

        var probeRequests = AsyncBuilder.For(requests, Fun<InternetRequest, FSharpAsync<Unit>>(request => {
          // Once one request succeeds, the rest are skipped, so the list order sets which endpoint
          // is tried first and a success stops further network calls.
          if(result.Equals(ConnectionKind.Unconnected)) {
            return AsyncBuilder.Bind(Network.hasInternetConnectionAsync(request), Fun<bool, FSharpAsync<Unit>>(hasHttpRequestSuccess => {
              if(hasHttpRequestSuccess) {
                result = ConnectionKind.HttpRequest;
              }
              return AsyncBuilder.Zero();
            }));
          }
          return AsyncBuilder.Zero();
        }));

        return AsyncBuilder.Bind(probeRequests, Fun<Unit, FSharpAsync<ConnectionKind>>(afterRequests => {
          FSharpAsync<Unit> pingFallback;
          // Ping is only tried when every HTTP request failed or the list was empty; with an empty
          // list the result comes from ping or the interfaces alone.
          if(result.Equals(ConnectionKind.Unconnected)) {
            // A relative Uri keeps the host name as written, so ToString in PingUriAsync gives
            // back the bare host name for Ping.
            var pingTarget = InternetRequest.NewPing(new Uri("www.google.com", UriKind.Relative));
            pingFallback = AsyncBuilder.Bind(Network.hasInternetConnectionAsync(pingTarget), Fun<bool, FSharpAsync<Unit>>(hasPingSuccess => {
              if(hasPingSuccess) {
                result = ConnectionKind.PingRequest;
              } else if(Network.hasInternetCandidateNetworkInterfaces()) {
                result = ConnectionKind.NetworkInterface;
              }
              return AsyncBuilder.Zero();
            }));
          } else {
            pingFallback = AsyncBuilder.Zero();
          }
          return AsyncBuilder.Bind(pingFallback, Fun<Unit, FSharpAsync<ConnectionKind>>(afterPing => AsyncBuilder.Return(result)));
        }));
      });

    /// <summary>
    /// Asynchronous task that can be awaited to check if we have an internet connection.
    /// </summary>
    internal static FSharpAsync<Unit> SendHttpRequestAsync(Uri resource, HttpMethod httpMetod) =>
      Delay(() => AsyncBuilder.Bind(FSharpAsync.CancellationToken, Fun<CancellationToken, FSharpAsync<Unit>>(cancellationToken =>
        AsyncBuilder.Using(new HttpClient(), Fun<HttpClient, FSharpAsync<Unit>>(httpClient => {
          // The HttpClient is disposed when the async finishes, so each probe opens its own
          // connection; the ambient cancellation token cancels the send.
          var computation = FSharpAsync.AwaitTask(httpClient.SendAsync(new HttpRequestMessage(httpMetod, resource), cancellationToken));
          return AsyncBuilder.Bind(computation, Fun<HttpResponseMessage, FSharpAsync<Unit>>(response => {
            // A non-2xx status throws, which hasInternetConnectionAsync turns into false.
            response.EnsureSuccessStatusCode();
            return AsyncBuilder.Zero();
          }));
        })))));

    /// <summary>
    /// Asynchronous task that can be awaited to check if we have an internet connection.
    /// </summary>
    internal static FSharpAsync<PingReply> PingUriAsync(Uri resource) =>
      Delay(() => {
        var addr = resource.ToString();
        return AsyncBuilder.Using(new Ping(), Fun<Ping, FSharpAsync<PingReply>>(ping => FSharpAsync.AwaitTask(ping.SendPingAsync(addr))));
      });

    // NOTE: task successfull if reply.Status = IPStatus.Success
    internal static FSharpAsync<Unit> PingAndCheckStatus(Uri resource) =>
      Delay(() => AsyncBuilder.Bind(Network.PingUriAsync(resource), Fun<PingReply, FSharpAsync<Unit>>(reply => {
        switch(reply.Status) {
          case IPStatus.Success:
            return AsyncBuilder.Zero();
          default:
            // Every status other than Success, timeouts included, is raised as an exception so
            // that the caller sees it as a failed probe.
            throw new Exception("Ping failure " + reply.Status.ToString());
        }
      })));
  }
}
