/*
 * Holds one query column's settings: whether it is selected, an optional filter, an optional
 * aggregation and an optional having condition on that aggregation. The state round-trips through
 * System.Text.Json with Serialize and Deserialize. GetImage and GetTextColor turn it into display
 * choices, and the Remove methods put each group back to the constructor's values.
 */
using System;

namespace PelnoDor
{
    public class QueryColMetadata
    {
        public bool FieldSelected { get; set; }
        public bool FilterExists { get; set; }
        public string FilterOperator { get; set; }
        public string FilterValue { get; set; }
        public bool AggregationExists { get; set; }
        public string AggregationFunction { get; set; }
        public bool HavingExists { get; set; }
        public string HavingOperator { get; set; }
        public string HavingValue { get; set; }

        public QueryColMetadata()
        {
            FieldSelected = false;
            FilterExists = false;
            FilterOperator = "=";
            FilterValue = "";
            AggregationExists = false;
            AggregationFunction = "";
            HavingExists = false;
            HavingOperator = ">=";
            HavingValue = "";
        }

        /// <summary>
        /// Runs the parameterless constructor first, so if Deserialize fails on the given text the
        /// instance keeps every default.
        /// </summary>
        public QueryColMetadata(string json) : this()
        {
            this.Deserialize(json);
        }

        public string Serialize()
        {
            return System.Text.Json.JsonSerializer.Serialize(this);
        }

        public void Deserialize(string json)
        {
            try
            {
                // The temporary object is built with the parameterless constructor, so keys
                // missing from the JSON keep their defaults; malformed text or a JSON null throws
                // before any property is copied, and the catch leaves this instance as it was.
                var tmp = System.Text.Json.JsonSerializer.Deserialize<QueryColMetadata>(json);

                FieldSelected = tmp.FieldSelected;
                FilterExists = tmp.FilterExists;
                FilterOperator = tmp.FilterOperator;
                FilterValue = tmp.FilterValue;
                AggregationExists = tmp.AggregationExists;
                AggregationFunction = tmp.AggregationFunction;
                HavingExists = tmp.HavingExists;
                HavingOperator = tmp.HavingOperator;
                HavingValue = tmp.HavingValue;

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns null when neither a filter nor an aggregation exists.
        /// </summary>
        public System.Drawing.Image GetImage(System.Windows.Forms.ImageList imageList)
        {
            if (FilterExists && !AggregationExists)
            {
                return imageList.Images["filter"];
            }
            else if (!FilterExists && AggregationExists)
            {
                return imageList.Images["aggregation"];
            }
            else if (FilterExists && AggregationExists)
            {
                return imageList.Images["aggFilter"];
            }
            return null;
        }

        public MindFusion.Drawing.Brush GetTextColor()
        {
            if (FieldSelected)
            {
                return new MindFusion.Drawing.SolidBrush(System.Drawing.Color.Red);
            }
            return null;
        }

        public void RemoveFilter()
        {
            FilterExists = false;
            FilterOperator = "=";
            FilterValue = "";
        }

        /// <summary>
        /// Does nothing when no aggregation exists; otherwise it also clears FieldSelected and,
        /// through RemoveHaving, any having condition, with its operator reset to &gt;=.
        /// </summary>
        public void RemoveAggregate()
        {
            if (AggregationExists)
            {
                FieldSelected = false;
                AggregationExists = false;
                AggregationFunction = "";
                RemoveHaving();
            }
        }

        public void RemoveHaving()
        {
            HavingExists = false;
            HavingOperator = ">=";
            HavingValue = "";
        }
    }
}
