using System;

namespace Lorvavan.Mobile.Models.Api
{
    /// <summary>
    /// Device registration sent to and received from the API.
    /// </summary>
    public class MobileDevice
    {
        #region Properties

        #region Json Serialized

        public Guid MobileDeviceGlobalId { get; set; }
        public DeviceType DeviceType { get; set; }
        public OsType OsType { get; set; }
        public string OsVersion { get; set; }
        public Guid ClientsGlobalId { get; set; }
        public Guid OLocationGlobalId { get; set; }
        public bool IsKiosk { get; set; }
        public bool IsActive { get; set; }
        public Guid? UserGlobalId { get; set; }
        public string NotificationToken { get; set; }

        #endregion // Json Serialized

        #region Database Duplicates

        /// <summary>
        /// Duplicates `OLocationGlobalID` in database.
        /// Kept for posterity since someone (all portal serializers)
        /// are using this encoding
        /// </summary>
        public Guid OLocatioinGlobalID
        {
            // Reads and writes go through OLocationGlobalId, so both names always hold one value.
            get => OLocationGlobalId;
            set => OLocationGlobalId = value;
        }

        /// <summary>
        /// Duplicates `OsType` in database
        /// </summary>
        public OsType OS_Type
        {
            // Backed by OsType, so the two names cannot disagree.
            get => OsType;
            set => OsType = value;
        }

        /// <summary>
        /// Duplicates `OsVersion` in database
        /// </summary>
        public string OS_Version
        {
            // Backed by OsVersion, so the two names cannot disagree.
            get => OsVersion;
            set => OsVersion = value;
        }

        #endregion // Database Duplicates
        #endregion
    }
}
