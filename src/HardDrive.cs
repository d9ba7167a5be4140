/*
 * Holds a hard drive's model, type and serial number as plain strings with no validation; each
 * starts null and changes only through its setter.
 */
using System;
using System.Management;


namespace PelnoDor
{
    class HardDrive
    {
        /// <summary>
        /// These backing fields stay null until assigned, so readers must handle null.
        /// </summary>
        private string model = null;
        private string type = null;
        private string serialNo = null;

        public string Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public string SerialNo
        {
            get
            {
                return serialNo;
            }

            set
            {
                serialNo = value;
            }
        }
    }
}
