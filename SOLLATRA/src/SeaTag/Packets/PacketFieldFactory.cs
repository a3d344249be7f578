/*
 * Maps each PacketFieldTypes value to a newly built PacketField. The caller's ordinal is passed
 * through unchanged, and each case chooses the field class, the display name and a quoted
 * description. Numeric fields also get a scale factor and a FieldWidth. The class is static and
 * keeps no state, so every call returns a fresh instance. Four types use dedicated classes that
 * take only the ordinal. The rest go through the ByteField, TimeElapsedField, DateTimeField,
 * TimeSpanField or DoubleField constructors.
 */
namespace SOLLATRA.SeaTag.Packets
{
    public static class PacketFieldFactory
    {
        /// <summary>
        /// extraData defaults to empty and is read only by the GS8 and BIN_X cases; every other
        /// case ignores it. A new PacketFieldTypes member needs its own case here, because
        /// otherwise it reaches the default branch.
        /// </summary>
        public static PacketField CreatePacketField(PacketFieldTypes type, int ordinal, string extraData = "")
        {
            switch (type)
            {
                // The first four cases build specialised field classes that take only the ordinal
                // and supply their own name and description. BLANK8 yields the BlankField that
                // skips one byte when read.
                case PacketFieldTypes.TYPE8: return new TypeField(ordinal);
                case PacketFieldTypes.BLANK8: return new BlankField(ordinal);
                case PacketFieldTypes.CHECKSUMVALID: return new ChecksumValidField(ordinal);
                case PacketFieldTypes.BYTE: return new SimpleByteField(ordinal);
                // Descriptions from here on carry literal double-quote characters inside the
                // string, which BlankField's own description does not. New entries keep that form
                // to match the existing ones.
                case PacketFieldTypes.SSTAT8: return new ByteField("SSTAT8", "\"tag status bitfield (SAM)\"", ordinal);
                // MES32 and NOON_MES32 both build TimeElapsedField and differ only in name and
                // description. UTC32 and NOON_UTC32 below follow the same pattern with
                // DateTimeField.
                case PacketFieldTypes.MES32: return new TimeElapsedField("MES32", "\"mission elapsed time\"", ordinal);
                case PacketFieldTypes.NOON_MES32: return new TimeElapsedField("NOON_MES32", "\"noon date and time (MES)\"", ordinal);
                case PacketFieldTypes.XSUM8: return new DoubleField("XSUM8", "\"checksum\"", ordinal, 1D, FieldWidth.U8);
                case PacketFieldTypes.ARGOS_TXSN32: return new DoubleField("ARGOS_TXSN32", "\"argos transmission number\"", ordinal, 1D, FieldWidth.U32);
                case PacketFieldTypes.ARGOS_TXSN16: return new DoubleField("ARGOS_TXSN16", "\"argos transmission number\"", ordinal, 1D, FieldWidth.U16);
                case PacketFieldTypes.ARGOS_DDC16: return new DoubleField("ARGOS_DDC16", "\"argos transmit day countdown\"", ordinal, 1D, FieldWidth.U16);
                // ARGOS_TXSN8 pairs factor 10 with an 8-bit width, while its 16- and 32-bit
                // siblings use factor 1. The three variants are therefore not interchangeable,
                // even though they share a description.
                case PacketFieldTypes.ARGOS_TXSN8: return new DoubleField("ARGOS_TXSN8", "\"argos transmission number\"", ordinal, 10D, FieldWidth.U8);
                case PacketFieldTypes.RFSD_TXSN16: return new DoubleField("RFSD_TXSN16", "\"RFSD transmission attempt serial number\"", ordinal, 1D, FieldWidth.U16);
                case PacketFieldTypes.UTC32: return new DateTimeField("UTC32", "\"reference date and time\"", ordinal);
                case PacketFieldTypes.NOON_UTC32: return new DateTimeField("NOON_UTC32", "\"noon date and time\"", ordinal);
                // DAYLENGTH16 pairs factor 2 with TimeSpanUnits.Seconds, while HST_DUR16 further
                // down pairs factor 1 with Minutes, so the factor and the unit are chosen together
                // for each type.
                case PacketFieldTypes.DAYLENGTH16: return new TimeSpanField("DAYLENGTH16", "\"day length\"", ordinal, 2D, TimeSpanUnits.Seconds);
                // The voltage variants differ in width and factor: the 24-bit one uses 0.000001,
                // the 16-bit ones 0.001, and the 8-bit ones 0.016.
                case PacketFieldTypes.VSOL24: return new DoubleField("VSOL24", "\"solar panel voltage (V)\"", ordinal, 0.000001D, FieldWidth.U24);
                case PacketFieldTypes.VSOL16: return new DoubleField("VSOL16", "\"solar panel voltage (V)\"", ordinal, 0.001D, FieldWidth.U16);
                case PacketFieldTypes.VSOL8: return new DoubleField("VSOL8", "\"solar panel voltage low res (V)\"", ordinal, 0.016D, FieldWidth.U8);
                case PacketFieldTypes.VSOL_AVG16: return new DoubleField("VSOL_AVG16", "\"solar panel voltage daily avg. (V)\"", ordinal, 0.001D, FieldWidth.U16);
                case PacketFieldTypes.VCAP16: return new DoubleField("VCAP16", "\"capacitor voltage (V)\"", ordinal, 0.001D, FieldWidth.U16);
                case PacketFieldTypes.VCAP8: return new DoubleField("VCAP8", "\"capacitor voltage low res (V)\"", ordinal, 0.016D, FieldWidth.U8);
                case PacketFieldTypes.VCAP_AVG16: return new DoubleField("VCAP_AVG16", "\"capacitor voltage daily avg. (V)\"", ordinal, 0.001D, FieldWidth.U16);
                case PacketFieldTypes.TEMP24: return new DoubleField("TEMP24", "\"temperature (deg C)\"", ordinal, 0.001D, FieldWidth.I24);
                case PacketFieldTypes.TEMP32: return new DoubleField("TEMP32", "\"temperature (deg C)\"", ordinal, 0.001D, FieldWidth.I32);
                case PacketFieldTypes.TEMP_AVG24: return new DoubleField("TEMP_AVG24", "\"temperature daily avg. (deg C)\"", ordinal, 0.001D, FieldWidth.I24);
                case PacketFieldTypes.TEMP_AVG16: return new DoubleField("TEMP_AVG16", "\"temperature daily avg. (deg C)\"", ordinal, 0.01D, FieldWidth.I16);
                case PacketFieldTypes.MAG_M16: return new DoubleField("MAG_M16", "\"magnetic field magnitude (nT)\"", ordinal, 10D, FieldWidth.U16);
                case PacketFieldTypes.MAG_MAVG16: return new DoubleField("MAG_MAVG16", "\"magnetic field magnitude daily avg (nT)\"", ordinal, 10D, FieldWidth.U16);
                case PacketFieldTypes.MAG_X16: return new DoubleField("MAG_X16", "\"magnetic field X-axis (nT)\"", ordinal, 10D, FieldWidth.I16);
                case PacketFieldTypes.MAG_Y16: return new DoubleField("MAG_Y16", "\"magnetic field Y-axis (nT)\"", ordinal, 10D, FieldWidth.I16);
                case PacketFieldTypes.MAG_Z16: return new DoubleField("MAG_Z16", "\"magnetic field Z-axis (nT)\"", ordinal, 10D, FieldWidth.I16);
                case PacketFieldTypes.ACCEL_M16: return new DoubleField("ACCEL_M16", "\"acceleration magnitude (G)\"", ordinal, 0.001D, FieldWidth.U16);
                case PacketFieldTypes.ACCEL_X16: return new DoubleField("ACCEL_X16", "\"acceleration X-axis (G)\"", ordinal, 0.001D, FieldWidth.I16);
                case PacketFieldTypes.ACCEL_Y16: return new DoubleField("ACCEL_Y16", "\"acceleration Y-axis (G)\"", ordinal, 0.001D, FieldWidth.I16);
                case PacketFieldTypes.ACCEL_Z16: return new DoubleField("ACCEL_Z16", "\"acceleration Z-axis (G)\"", ordinal, 0.001D, FieldWidth.I16);
                case PacketFieldTypes.ACCEL_DM8: return new DoubleField("ACCEL_DM8", "\"acceleration delta of magnitude (G)\"", ordinal, 0.01D, FieldWidth.U8);
                case PacketFieldTypes.ACCEL_DMAG16: return new DoubleField("ACCEL_DMAG16", "\"acceleration delta of magnitude daily average (G)\"", ordinal, 0.01D, FieldWidth.U16);
                // The six per-axis average and std-dev fields, AXM8 through AZS8, each use factor
                // 1 and signed I8.
                case PacketFieldTypes.AXM8: return new DoubleField("AXM8", "\"acceleration X-axis avg (G)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.AXS8: return new DoubleField("AXS8", "\"acceleration X-axis std dev (G)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.AYM8: return new DoubleField("AYM8", "\"acceleration Y-axis avg (G)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.AYS8: return new DoubleField("AYS8", "\"acceleration Y-axis std dev (G)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.AZM8: return new DoubleField("AZM8", "\"acceleration Z-axis avg (G)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.AZS8: return new DoubleField("AZS8", "\"acceleration Z-axis std dev (G)\"", ordinal, 1D, FieldWidth.I8);
                // GS8 formats extraData into the description only. Several GS8 fields therefore
                // share the name GS8 and differ only by text; for example, extraData "2" gives a
                // description containing "#2 (G)".
                case PacketFieldTypes.GS8:
                    return new DoubleField("GS8", string.Format("\"accleration magnitude std dev #{0} (G)\"", extraData), ordinal, 1D, FieldWidth.U8);
                case PacketFieldTypes.GS_SCALE: return new DoubleField("GS_SCALE", "\"acceleration resolution (G)\"", ordinal, 0.001, FieldWidth.U8);
                case PacketFieldTypes.SFRQ16: return new DoubleField("SFREQ16", "\"acceleration sample rate (seconds)\"", ordinal, 1D, FieldWidth.U16);
                case PacketFieldTypes.HRA_STAT: return new DoubleField("HRA_STAT", "\"HRA Status\"", ordinal, 1D, FieldWidth.U8);
                // Depth signedness varies by variant. DEPTH24, DEPTH16, DEPTH_AVG16, DEPTH_MAX16
                // and DEPTH_MIN16 are signed, with factors of 0.01 or 0.1. DEPTH_AVG8 and
                // DEPTH_MAX8 are unsigned bytes with factor 10.
                case PacketFieldTypes.DEPTH24: return new DoubleField("DEPTH24", "\"depth (m)\"", ordinal, 0.01, FieldWidth.I24);
                case PacketFieldTypes.DEPTH16: return new DoubleField("DEPTH16", "\"depth (m)\"", ordinal, 0.1, FieldWidth.I16);
                case PacketFieldTypes.DEPTH_AVG16: return new DoubleField("DEPTH_AVG16", "\"depth daily avg. (m)\"", ordinal, 0.1D, FieldWidth.I16);
                case PacketFieldTypes.DEPTH_AVG8: return new DoubleField("DEPTH_AVG8", "\"depth daily avg. low res (m)\"", ordinal, 10D, FieldWidth.U8);
                case PacketFieldTypes.DEPTH_MAX16: return new DoubleField("DEPTH_MAX16", "\"depth daily maximum (m)\"", ordinal, 0.1D, FieldWidth.I16);
                case PacketFieldTypes.DEPTH_MAX8: return new DoubleField("DEPTH_MAX8", "\"depth daily maximum low res (m)\"", ordinal, 10D, FieldWidth.U8);
                case PacketFieldTypes.DEPTH_MIN16: return new DoubleField("DEPTH_MIN16", "\"depth daily minimum (m)\"", ordinal, 0.1D, FieldWidth.I16);
                case PacketFieldTypes.CDR_DEPTH_RANGE: return new DoubleField("CDR_DEPTH_RANGE", "\"CDR depth range (m)\"", ordinal, 1D, FieldWidth.I8);
                case PacketFieldTypes.CDR_DAY_DOWNCOUNTER: return new DoubleField("CDR_DAY_DOWNCOUNTER", "\"CDR release countdown (days)\"", ordinal, 1D, FieldWidth.U8);
                case PacketFieldTypes.DSTAT8: return new DoubleField("DSTAT8", "\"tag status bitfield\"", ordinal, 1D, FieldWidth.U8);
                // The histogram header fields come in start and bin-size pairs per quantity. The
                // depth and acceleration pairs use unsigned widths, and the temperature pair uses
                // signed widths.
                case PacketFieldTypes.HST_START_UTC32: return new DateTimeField("HST_START_UTC", "\"histogram start time\"", ordinal);
                case PacketFieldTypes.HST_DUR16: return new TimeSpanField("HST_DUR16", "\"histogram duration\"", ordinal, 1D, TimeSpanUnits.Minutes);
                case PacketFieldTypes.HST_DEPTH_MIN16: return new DoubleField("HST_DEPTH_MIN16", "\"first bin depth (m)\"", ordinal, 0.1, FieldWidth.U16);
                case PacketFieldTypes.HST_DEPTH_SIZE16: return new DoubleField("HST_DEPTH_SIZE16", "\"depth bin size (m)\"", ordinal, 0.1, FieldWidth.U16);
                case PacketFieldTypes.HST_ACCEL_MIN16: return new DoubleField("HST_ACCEL_MIN16", "\"first bin acceleration (G)\"", ordinal, 0.001, FieldWidth.U16);
                case PacketFieldTypes.HST_ACCEL_SIZE16: return new DoubleField("HST_ACCEL_SIZE16", "\"acceleration bin size (G)\"", ordinal, 0.001, FieldWidth.U16);
                case PacketFieldTypes.HST_TEMP_MIN16: return new DoubleField("HST_TEMP_MIN16", "\"first bin temperature (deg C)\"", ordinal, 0.01, FieldWidth.I16);
                case PacketFieldTypes.HST_TEMP_SIZE16: return new DoubleField("HST_TEMP_SIZE16", "\"temperature bin size (deg C)\"", ordinal, 0.01, FieldWidth.I16);
                // BIN_X puts extraData into both the name and the description; for example, "3"
                // gives the name BIN_3 and the description "bin #3 (% of time)". Its factor, 100D
                // / byte.MaxValue, is 100/255, about 0.3922. Multiplying 255, the largest U8
                // count, by that factor comes to 100.
                case PacketFieldTypes.BIN_X: return new DoubleField(string.Format("BIN_{0}", extraData), string.Format("\"bin #{0} (% of time)\"", extraData), ordinal, 100D / byte.MaxValue, FieldWidth.U8);
                case PacketFieldTypes.SN16: return new DoubleField("SN16", "\"tag serial number\"", ordinal, 1D, FieldWidth.U16);
                // TEMP_MAX16, TEMP_MIN16 and TEMP16 use factor 0.01 with I16, the same pairing as
                // TEMP_AVG16 and HST_TEMP_MIN16 above.
                case PacketFieldTypes.TEMP_MAX16: return new DoubleField("TEMP_MAX16", "\"temperature daily max (deg C)\"", ordinal, 0.01, FieldWidth.I16);
                case PacketFieldTypes.TEMP_MIN16: return new DoubleField("TEMP_MIN16", "\"temperature daily min (deg C)\"", ordinal, 0.01, FieldWidth.I16);
                case PacketFieldTypes.TEMP16: return new DoubleField("TEMP16", "\"temperature (deg C)\"", ordinal, 0.01, FieldWidth.I16);
                case PacketFieldTypes.VSOL_AVG8: return new DoubleField("VSOL_AVG8", "\"solar panel voltage low res daily average (V)\"", ordinal, 0.016, FieldWidth.U8);
                case PacketFieldTypes.VCAP_AVG8: return new DoubleField("VCAP_AVG8", "\"capacitor voltage low res daily average (V)\"", ordinal, 0.016, FieldWidth.U8);
                case PacketFieldTypes.TEMP_RATE16: return new DoubleField("TEMP_RATE16", "\"temperature daily maximum rate (deg C/minute)\"", ordinal, 0.001, FieldWidth.I16);
                // Reached by any PacketFieldTypes value without a case above, so callers get an
                // exception instead of a null field.
                default: throw new System.InvalidOperationException("field type doesn't exist");
            }
        }
    }
}
