/*
 * Groups the text boxes of a scanned page into proximity clusters, then orders them.
 * ClusterizeTextsInGroups clears every group number, turns a percentage of docDistance into a
 * distance threshold, and hands each field to the recursive AddNearbyObjects. That call pulls
 * every still-unassigned neighbour into the same group number. A proximityGroup of 0 means
 * unassigned throughout. Sort then orders fields by group, then top edge, then left edge.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelnoDor
{
    public class ScanningMap
    {
        public double angle;
        public double docX;
        public double docY;
        public double docDistance;

        public List<ScanningMapField> fields = new List<ScanningMapField>();

        public static void ClusterizeTextsInGroups(ScanningMap map, double proximityPercentage)
        {
            RemoveAllGroups(map);

            int group = 1;
            // Example: a docDistance of 1000 and a proximityPercentage of 5 give a threshold of 50
            // units.
            double proximityDistance = map.docDistance * proximityPercentage / 100;

            foreach (ScanningMapField smf in map.fields)
            {
                // A false result means the field was already pulled into an earlier group, so the
                // counter moves on only when a new group was actually started.
                if (AddNearbyObjects(map, smf, group, proximityDistance))
                {
                    group++;
                }
            }

            Sort(map);
        }

        public static void Sort(ScanningMap map)
        {
            map.fields = map.fields.OrderBy(o => o.proximityGroup).ThenBy(o => o.y1).ThenBy(o => o.x1).ToList();
        }

        private static bool AddNearbyObjects(ScanningMap map, ScanningMapField smf, int proximityGroup, double proximityDistance)
        {
            // An already grouped field stops the recursion, which keeps fields from being
            // revisited and the mutual calls from looping forever.
            if (smf.proximityGroup != 0)
            {
                return false;
            }
            smf.proximityGroup = proximityGroup;

            foreach (ScanningMapField candidate in map.fields)
            {
                if (candidate.proximityGroup == 0) // Non clusterizzato!
                {
                    // Comparo il punto centrale del box principale con quello degli altri.
                    // D
                    double distD = Utils.CalculateDistance(smf.centerX, smf.centerY, candidate.centerX, candidate.centerY);
                    // D'
                    double distD1 = Utils.CalculateDistance(smf.centerX + 60, smf.centerY, candidate.centerX, candidate.centerY);

                    if (distD < proximityDistance || distD1 < proximityDistance)
                    {
                        AddNearbyObjects(map, candidate, proximityGroup, proximityDistance);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Resets only the fields of the given group to 0 and leaves the other groups as they are.
        /// </summary>
        public static void RemoveGroup(ScanningMap map, int proximityGroup)
        {
            foreach (ScanningMapField smf in map.fields)
            {
                if (smf.proximityGroup.Equals(proximityGroup))
                {
                    smf.proximityGroup = 0;
                }
            }
        }

        public static void RemoveAllGroups(ScanningMap map)
        {
            foreach (ScanningMapField smf in map.fields)
            {
                smf.proximityGroup = 0;
            }
        }
    }
}
