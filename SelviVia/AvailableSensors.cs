/*
 * Holds a comma-separated sensor ID string and splits it into a list; an empty string yields one
 * empty entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviVia
{
    public class AvailableSensors
    {
        public AvailableSensors()
        {
            SensorIds = String.Empty;
        }

        public string SensorIds { get; set; }

        public List<string> SensorList()
        {
            return SensorIds.Split(',').ToList<string>();
        }
    }
}
