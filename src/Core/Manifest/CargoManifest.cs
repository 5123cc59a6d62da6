/*
 * Describes a manifest that lists files by name, shaped for DataContract JSON serialization, with
 * ManifestName as the file it is kept in.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Braletor.Goujianwu.Core.Manifest
{
    [DataContract]
    public class CargoManifest
    {
        public const string ManifestName = "CargoManifest.json";

        /// <summary>
        /// DataContractJsonSerializer reads only DataMember members, and a JSON document without a
        /// "Files" entry leaves this list null.
        /// </summary>
        [DataMember]
        public List<CargoFile> Files { get; set; }
    }

    [DataContract]
    public class CargoFile
    {
        [DataMember]
        public string FileName { get; set; }
    }
}
