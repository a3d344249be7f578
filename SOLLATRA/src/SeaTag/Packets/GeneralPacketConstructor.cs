using System;
using System.Collections.Generic;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A packet layout given as a list of field types, valid for the versions added to it.
    /// </summary>
    public class GeneralPacketConstructor : PacketConstructor
    {
        private readonly PacketFieldTypes[] _layout;
        private readonly HashSet<PacketVersion> _versions = new HashSet<PacketVersion>();

        private GeneralPacketConstructor(PacketFieldTypes[] layout)
        {
            _layout = layout;
        }

        /// <summary>
        /// A layout of these field types, in this order; field i gets ordinal i.
        /// </summary>
        public static GeneralPacketConstructor Create(params PacketFieldTypes[] layout)
        {
            return new GeneralPacketConstructor(layout);
        }

        /// <summary>
        /// Marks the layout valid for a version; returns this constructor for chaining.
        /// </summary>
        public GeneralPacketConstructor AddVersion(PacketVersion version)
        {
            _versions.Add(version);
            return this;
        }

        /// <summary>
        /// Adds the layout's fields for UNKNOWN or an added version; throws NotSupportedException
        /// for any other version.
        /// </summary>
        public override void CreateStructure(Packet p, PacketVersion version)
        {
            if (version != PacketVersion.UNKNOWN && !_versions.Contains(version))
                throw new NotSupportedException(String.Format("no {0} layout for this packet", version));

            for (int i = 0; i < _layout.Length; i++)
            {
                p.fields.Add(PacketFieldFactory.CreatePacketField(_layout[i], i));
            }
        }
    }
}
