/*
 * A latitude/longitude pair whose two-argument constructor rejects out-of-range values, while the
 * parameterless constructor and the public setters accept any double. ToString and equality both
 * work on the two raw values.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class GpsCoordinates
    {
        private const double MINIMUM_LATITUDE = -90.0;
        private const double MAXIMUM_LATITUDE = 90.0;

        private const double MINIMUM_LONGITUDE = -180.0;
        private const double MAXIMUM_LONGITUDE = 180.0;

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public GpsCoordinates() { }

        public GpsCoordinates(double latitude, double longitude)
        {
            // Bounds are inclusive: (90, -180) is accepted, but a latitude of 90.5 throws
            // ArgumentException naming the latitude parameter, before either property is set.
            if (latitude < MINIMUM_LATITUDE || latitude > MAXIMUM_LATITUDE) throw new ArgumentException(string.Format("Latitude is invalid - should be between {0} and {1}, but is {2}", MINIMUM_LATITUDE, MAXIMUM_LATITUDE, latitude), "latitude");
            if (longitude < MINIMUM_LONGITUDE || longitude > MAXIMUM_LONGITUDE) throw new ArgumentException(string.Format("Longitude is invalid - should be between {0} and {1}, but is {2}", MINIMUM_LONGITUDE, MAXIMUM_LONGITUDE, longitude), "longitude");

            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>
        /// Formats as "latitude, longitude" with the current culture, so the decimal separator
        /// follows the culture settings in effect.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}", Latitude, Longitude);
        }

        public override bool Equals(object obj)
        {
            GpsCoordinates other = obj as GpsCoordinates;
            if (other == null) return false;

            // Coordinates must match exactly; values that differ only in their last bit compare
            // unequal.
            return this.Latitude == other.Latitude && this.Longitude == other.Longitude;
        }

        public override int GetHashCode()
        {
            int hashCode = -1416534245;
            hashCode = hashCode * -1521134295 + Latitude.GetHashCode();
            hashCode = hashCode * -1521134295 + Longitude.GetHashCode();
            return hashCode;
        }
    }
}
