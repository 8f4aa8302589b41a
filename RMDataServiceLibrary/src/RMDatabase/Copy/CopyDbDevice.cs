namespace RMDataServiceLibrary.RMDatabase.Copy
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Linq;

  /// <summary>
  /// Copies device rows for newly created components, mapping their component ids through the map
  /// shared with CopyDbComponent.
  /// </summary>
  public class CopyDbDevice
  {
    private readonly Dictionary<Guid, Guid> componentDict;
    private Dictionary<Guid, Guid> deviceDict;

    public CopyDbDevice(Dictionary<Guid, Guid> componentDict)
    {
      this.componentDict = componentDict;
    }

    public void CopyDevice(RM15DatabaseEntities context, IQueryable<Component> components,
                           List<Component> otherCompList)
    {
      // With no component map there is nothing to translate device ids to, so nothing is copied.
      if (componentDict == null) return;
      // use the join operator to get all the devices from only the requested components
      var deviceQuery = from device in context.Devices
                        join component in components on device.Component_Id equals component.Id
                        select device;
      // get the list of all the devices in the set
      var originalDeviceList = deviceQuery.ToList();

      // along with the components return the device join list
      var deviceComponentQuery =
        originalDeviceList.Join(otherCompList, device => device.Component_Id, component => component.Id,
                                (device, component) => device);

      // Only devices whose component is in otherCompList are kept, so devices of reused target
      // components are not duplicated.
      var deviceComponentList = deviceComponentQuery.ToList();

      // create a new random Guid for the deviceDict
      deviceDict = deviceComponentList.ToDictionary(d => d.Id, d => Guid.NewGuid());

      // use that device Component join list to populate the new devices
      var newDevices =
        deviceComponentList.Select(device1 => new {device1, compId = device1.Component_Id})
                           .Select(
                                   a => new Device
                                   {
                                     Component_Id = componentDict[a.compId],
                                     ComponentId = a.device1.ComponentId,
                                     Embedded = a.device1.Embedded,
                                     Id = deviceDict[a.device1.Id],
                                     Name = a.device1.Name
                                   });

      foreach (var newDevice in newDevices)
      {
        context.Devices.AddObject(newDevice);
      }
      // One SaveChanges for all devices; it runs within the caller's context, after the components
      // it references were saved.
      context.SaveChanges();
    }
  }
}
