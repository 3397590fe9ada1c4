/*
 * Gives scripts a read-only snapshot of one ZIP archive entry: its name, full path, uncompressed
 * size and compressed size, each copied once from a System.IO.Compression entry when the object is
 * built.
 */
using System;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using System.IO.Compression;

namespace calvalor.SDK.FileSystem.Classes
{
    [SDKClass(
        name: "ZipArchiveEntry",
        initializationType: SDKInitializationType.ReadOnly
    )]
    public class CosmoZipArchiveEntry
    {
        /// <summary>
        /// Each PascalCase property only forwards to its camelCase counterpart, so both spellings
        /// always return the same value.
        /// </summary>
        [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link name} ersetzt wurde.")]
        public string Name => name;

        /// <summary>
        /// Last path segment of fullName, e.g. "docs/a.txt" gives "a.txt".
        /// </summary>
        public string name { get; }

        [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link fullName} ersetzt wurde.")]
        public string FullName => fullName;

        public string fullName { get; }

        [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link length} ersetzt wurde.")]
        public long Length => length;

        public long length { get; }

        [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link compressedLength} ersetzt wurde.")]
        public long CompressedLength => compressedLength;

        public long compressedLength { get; }

        [SDKIgnore]
        internal CosmoZipArchiveEntry(ZipArchiveEntry archiveEntry)
        {
            // The values are copied here, so later changes to the underlying entry are not
            // reflected, and a failing size read makes construction fail.
            name = archiveEntry.Name;
            fullName = archiveEntry.FullName;
            length = archiveEntry.Length;
            compressedLength = archiveEntry.CompressedLength;
        }
    }
}
