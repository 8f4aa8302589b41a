/*
 * Holds brand and model strings for a system record plus a list of dependency Guids, with equality
 * decided by BrandKey and SystemId only. BrandPrefix, BrandName, ModelName and Id affect neither
 * equality nor hashing. Distinct instances can be equal only while both dependency lists are
 * empty.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.RMDataStructure {
  public class SystemCoreModel {
    private Guid id;
    private string brandKey;
    private string brandPrefix;
    private string brandName;
    private string systemId;
    private string modelName;
    /// <summary>
    /// Readonly, so callers change the dependencies in place through SysDependencySet.
    /// </summary>
    private readonly List<Guid> sysDependencySet;

    public SystemCoreModel() {
      brandKey = string.Empty;
      brandPrefix = string.Empty;
      brandName = string.Empty;
      systemId = string.Empty;
      modelName = string.Empty;
      sysDependencySet = new List<Guid>();
    }
    public bool Equals(SystemCoreModel other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      // This reference check lets an instance equal itself even when its dependency list is not
      // empty.
      if (ReferenceEquals(this, other)) {
        return true;
      }
      // For example, two instances with matching BrandKey and SystemId are equal while both lists
      // are empty. Once a Guid is added to either list they stop being equal, yet their hash codes
      // stay the same.
      return Equals(other.brandKey, brandKey) &&
      Equals(other.systemId, systemId) &&
      sysDependencySet.Count == 0 && other.sysDependencySet.Count == 0;
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) {
        return false;
      }
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      if (obj.GetType() != typeof (SystemCoreModel)) {
        return false;
      }
      return Equals((SystemCoreModel) obj);
    }

    /// <summary>
    /// Computes hash(brandKey) times 397 XOR hash(systemId), with null counting as 0 and overflow
    /// wrapping.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        return ((brandKey != null ? brandKey.GetHashCode() : 0) * 397) ^ (systemId != null ? systemId.GetHashCode() : 0);
      }
    }
    public static bool operator ==(SystemCoreModel left, SystemCoreModel right) {
      return Equals(left, right);
    }
    public static bool operator !=(SystemCoreModel left, SystemCoreModel right) {
      return !Equals(left, right);
    }

    public List<Guid> SysDependencySet {
      get { return sysDependencySet; }
    }
    public Guid Id {
      get { return id; }
      set {
        id = value;
      }
    }

    public string BrandKey {
      get { return brandKey; }
      set {
        brandKey = value;
      }
    }

    public string BrandPrefix {
      get { return brandPrefix; }
      set {
        brandPrefix = value;
      }
    }

    public string BrandName {
      get { return brandName; }
      set {
        brandName = value;
      }
    }

    public string SystemId {
      get { return systemId; }
      set {
        systemId = value;
      }
    }

    public string ModelName {
      get { return modelName; }
      set {
        modelName = value;
      }
    }
  }
}
