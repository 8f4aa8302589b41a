/*
 * Holds the descriptive strings of an operating system record plus a list of language Guids, and
 * gives it value equality. Equals, GetHashCode and the == and != operators all rest on the code,
 * vendor, version, service pack and architecture strings; Id and OsName play no part. The contents
 * of the language list are never compared, only its size.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.RMDataStructure {
  public class OperatingSystemCoreModel {
    private Guid id;
    private string osCode;
    private string osName;
    private string osVendor;
    private string majorVersion;
    private string minorVersion;
    private string spMajorVersion;
    private string spMinorVersion;
    private string osArchitecture;
    /// <summary>
    /// Readonly, so the list reference never changes; callers add or remove Guids through Languages
    /// on this same instance.
    /// </summary>
    private readonly List<Guid> languages;

    public Guid Id {
      get { return id; }
      set {
        id = value;
      }
    }

    public string OsCode {
      get { return osCode; }
      set {
        osCode = value;
      }
    }

    public string OsName {
      get { return osName; }
      set {
        osName = value;
      }
    }

    public string OsVendor {
      get { return osVendor; }
      set {
        osVendor = value;
      }
    }

    public string MajorVersion {
      get { return majorVersion; }
      set {
        majorVersion = value;
      }
    }

    public string MinorVersion {
      get { return minorVersion; }
      set {
        minorVersion = value;
      }
    }

    public string SpMajorVersion {
      get { return spMajorVersion; }
      set {
        spMajorVersion = value;
      }
    }

    public string SpMinorVersion {
      get { return spMinorVersion; }
      set {
        spMinorVersion = value;
      }
    }
    public string OsArchitecture {
      get { return osArchitecture; }
      set {
        osArchitecture = value;
      }
    }
    public List<Guid> Languages {
      get { return languages; }
    }

    /// <summary>
    /// Strings start empty rather than null, and Id stays Guid.Empty until set. The setters still
    /// accept null, which Equals and GetHashCode both tolerate.
    /// </summary>
    public OperatingSystemCoreModel() {
      osCode = string.Empty;
      osVendor = string.Empty;
      osName = string.Empty;
      majorVersion = string.Empty;
      minorVersion = string.Empty;
      spMajorVersion = string.Empty;
      spMinorVersion = string.Empty;
      osArchitecture = string.Empty;
      languages = new List<Guid>();
    }

    public bool Equals(OperatingSystemCoreModel other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      // This check comes first, so an instance equals itself even when it holds two or more
      // languages.
      if (ReferenceEquals(this, other)) {
        return true;
      }
      // Each two-argument Equals here is the static object.Equals, so a null field matches only
      // null. The last clause lets distinct instances be equal only when each has at most one
      // language. For example, counts of 1 and 0 pass and counts of 2 and 0 fail, whichever Guids
      // are listed.
      return Equals(other.osCode, osCode)
             && Equals(other.osVendor, osVendor)
             && Equals(other.majorVersion, majorVersion)
             && Equals(other.minorVersion, minorVersion)
             && Equals(other.spMajorVersion, spMajorVersion)
             && Equals(other.spMinorVersion, spMinorVersion)
             && Equals(other.osArchitecture, osArchitecture)
             && languages.Count < 2 && other.languages.Count < 2;
    }
    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) {
        return false;
      }
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      // This is an exact type test, so an instance of a derived class is never equal to a base
      // instance.
      if (obj.GetType() != typeof (OperatingSystemCoreModel)) {
        return false;
      }
      return Equals((OperatingSystemCoreModel) obj);
    }

    /// <summary>
    /// Folds the same seven strings that Equals compares, so equal models hash alike. Each step
    /// multiplies the running value by 397 and XORs in the next hash, with null counting as 0;
    /// unchecked lets overflow wrap instead of throwing.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        int result = (osCode != null ? osCode.GetHashCode() : 0);
        result = (result*397) ^ (osVendor != null ? osVendor.GetHashCode() : 0);
        result = (result * 397) ^ (majorVersion != null ? majorVersion.GetHashCode() : 0);
        result = (result * 397) ^ (minorVersion != null ? minorVersion.GetHashCode() : 0);
        result = (result * 397) ^ (spMajorVersion != null ? spMajorVersion.GetHashCode() : 0);
        result = (result * 397) ^ (spMinorVersion != null ? spMinorVersion.GetHashCode() : 0);
        result = (result * 397) ^ (osArchitecture != null ? osArchitecture.GetHashCode() : 0);
        return result;
      }
    }

    /// <summary>
    /// object.Equals is true for two nulls and false for one null; otherwise it calls the virtual
    /// Equals(object).
    /// </summary>
    public static bool operator ==(OperatingSystemCoreModel left, OperatingSystemCoreModel right) {
      return Equals(left, right);
    }

    public static bool operator !=(OperatingSystemCoreModel left, OperatingSystemCoreModel right) {
      return !Equals(left, right);
    }
  }
}
