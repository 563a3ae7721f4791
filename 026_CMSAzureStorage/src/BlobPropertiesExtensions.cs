using System;

using Microsoft.Azure.Storage.Blob;

namespace CMS.AzureStorage
{
    /// <summary>
    /// Extensions for <see cref="BlobProperties"/>.
    /// </summary>
    internal static class BlobPropertiesExtensions
    {
        /// <summary>
        /// Gets last modified date in local time zone.
        /// </summary>
        /// <param name="properties">Blob properties.</param>
        public static DateTime GetLastModified(this BlobProperties properties) => TimeZoneInfo.ConvertTimeFromUtc((properties.LastModified ?? DateTimeOffset.UtcNow).UtcDateTime, TimeZoneInfo.Local);


        /// <summary>
        /// Gets created date in local time zone.
        /// </summary>
        /// <param name="properties">Blob properties.</param>
        public static DateTime GetCreated(this BlobProperties properties) => TimeZoneInfo.ConvertTimeFromUtc((properties.Created ?? DateTimeOffset.UtcNow).UtcDateTime, TimeZoneInfo.Local);
    }
}
