namespace Vallavan.Services;

using Vallavan.License;

/// <summary>
/// A source of the licence status that a site uses in place of the global licence manager.
/// </summary>
public interface ILicenseService {
    PrismLicenseStatus LicenseStatus { get; }
    bool HasDeveloperFeature { get; }
}
