/*
 * Holds four hardware identifier strings and an Id, and gives the class value equality over those
 * four strings alone. Two records with different Id values can therefore still compare equal. The
 * == and != operators go through object.Equals to the typed Equals, so every equality path gives
 * the same answer.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure {
  public class PcInfoCoreModel {
    private Guid id;
    private string deviceId;
    private string vendorId;
    private string subDeviceId;
    private string subVendorId;

    public bool Equals(PcInfoCoreModel other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      // The static object.Equals is used on each field: null matches only null, and strings match
      // by content.
      return Equals(other.deviceId, deviceId)
        && Equals(other.vendorId, vendorId)
        && Equals(other.subDeviceId, subDeviceId)
        && Equals(other.subVendorId, subVendorId);
    }
    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) {
        return false;
      }
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      // This is an exact type test, so derived-class instances never compare equal to this type.
      if (obj.GetType() != typeof (PcInfoCoreModel)) {
        return false;
      }
      return Equals((PcInfoCoreModel) obj);
    }
    /// <summary>
    /// Hashes the four compared fields in the same order, as the running value times 397 XOR the
    /// next hash. A null field adds 0, and unchecked lets overflow wrap.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        int result = (deviceId != null ? deviceId.GetHashCode() : 0);
        result = (result*397) ^ (vendorId != null ? vendorId.GetHashCode() : 0);
        result = (result * 397) ^ (subDeviceId != null ? subDeviceId.GetHashCode() : 0);
        result = (result * 397) ^ (subVendorId != null ? subVendorId.GetHashCode() : 0);
        return result;
      }
    }
    public static bool operator ==(PcInfoCoreModel left, PcInfoCoreModel right) {
      return Equals(left, right);
    }
    public static bool operator !=(PcInfoCoreModel left, PcInfoCoreModel right) {
      return !Equals(left, right);
    }

    /// <summary>
    /// With every field empty, two new instances compare equal; Id stays Guid.Empty.
    /// </summary>
    public PcInfoCoreModel() {
      deviceId = string.Empty;
      vendorId = string.Empty;
      subDeviceId = string.Empty;
      subVendorId = string.Empty;
    }
    public Guid Id {
      get { return id; }
      set {
        id = value;
      }
    }

    public string DeviceId {
      get { return deviceId; }
      set {
        deviceId = value;
      }
    }

    public string VendorId {
      get { return vendorId; }
      set {
        vendorId = value;
      }
    }

    public string SubDeviceId {
      get { return subDeviceId; }
      set {
        subDeviceId = value;
      }
    }

    public string SubVendorId {
      get { return subVendorId; }
      set {
        subVendorId = value;
      }
    }
  }
}
