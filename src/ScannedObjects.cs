using System;
using System.Collections.Generic;
using System.Linq;

namespace PelnoDor
{
    /// <summary>
    /// The rectangles (one a table) found or drawn on a scanned picture, in document coordinates.
    /// Each has the proximity group of the texts it holds; it is kept as JSON with the picture.
    /// </summary>
    public class ScannedObjects
    {
        public List<ScannedObject> items = new List<ScannedObject>();

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// One object for each proximity group of the map, around the texts of that group.
        /// </summary>
        public void FindDistinctObjects(ScanningMap map)
        {
            items.Clear();
            foreach (IGrouping<int, ScanningMapField> group in map.fields.Where(f => f.proximityGroup != 0).GroupBy(f => f.proximityGroup))
            {
                items.Add(new ScannedObject
                {
                    proximityGroup = group.Key,
                    x1 = group.Min(f => f.x1),
                    y1 = group.Min(f => f.y1),
                    x2 = group.Max(f => f.x2),
                    y2 = group.Max(f => f.y2)
                });
            }
        }

        /// <summary>
        /// Drops objects without an area.
        /// </summary>
        public void RemoveInvalidObjects()
        {
            items.RemoveAll(o => o.x2 <= o.x1 || o.y2 <= o.y1);
        }

        /// <summary>
        /// Overlapping objects are merged into one that covers both and keeps the lower group.
        /// </summary>
        public void ClusterizeObjects()
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < items.Count && !merged; i++)
                {
                    for (int j = i + 1; j < items.Count && !merged; j++)
                    {
                        if (items[i].Overlaps(items[j]))
                        {
                            ScannedObject a = items[i], b = items[j];
                            a.x1 = Math.Min(a.x1, b.x1);
                            a.y1 = Math.Min(a.y1, b.y1);
                            a.x2 = Math.Max(a.x2, b.x2);
                            a.y2 = Math.Max(a.y2, b.y2);
                            a.proximityGroup = Math.Min(a.proximityGroup, b.proximityGroup);
                            items.RemoveAt(j);
                            merged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The highest group number in use, 0 when there is none.
        /// </summary>
        public int GetMaxObject()
        {
            return items.Count == 0 ? 0 : items.Max(o => o.proximityGroup);
        }

        /// <summary>
        /// Removes the objects that overlap the given one and frees their texts from their groups.
        /// True when something was removed.
        /// </summary>
        public bool RemoveOverlappedWith(ScannedObject obj, ScanningMap map)
        {
            List<ScannedObject> overlapped = items.Where(o => o.Overlaps(obj)).ToList();
            foreach (ScannedObject o in overlapped)
            {
                ScanningMap.RemoveGroup(map, o.proximityGroup);
                items.Remove(o);
            }
            return overlapped.Count > 0;
        }

        /// <summary>
        /// Each text takes the group of the object around its centre (0 when none), and the map is
        /// sorted again so the texts of a table come together.
        /// </summary>
        public void SetProximityFromObjects(ScanningMap map)
        {
            foreach (ScanningMapField f in map.fields)
            {
                ScannedObject o = items.FirstOrDefault(i => i.Contains(f.centerX, f.centerY));
                f.proximityGroup = o == null ? 0 : o.proximityGroup;
            }
            ScanningMap.Sort(map);
        }
    }
}
