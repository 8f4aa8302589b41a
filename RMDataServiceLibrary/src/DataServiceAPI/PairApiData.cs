/*
 * Plain data holder pairing a Guid identifier with a string value.
 */
using System;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class PairApiData
    {
        public Guid Id { get; set; }
        public string Value { get; set; }
    }
}
