using System;

namespace SOLLATRA.IO.Formats.DollarSign
{
	/// <summary>
	/// The implicit values are Off 0, On 1, DutyCycle 2 and AcousticEvent 3. Reordering the members
	/// changes them.
	/// </summary>
	public enum RecordingMode
	{
		Off = 0,
		On,
		DutyCycle,
		AcousticEvent
	}

	/// <summary>
	/// Member names match the two-letter codes written after the dollar sign, as the doc comments
	/// show.
	/// </summary>
	public enum SOLLATRAStandardResponses
	{
		/// <summary>
		/// $OK HexString
		/// OK
		/// </summary>
		OK,
		/// <summary>
		/// $NO Argos Programing File HexString
		/// NO
		/// </summary>
		NO,
		/// <summary>
		/// $ID Serial#, Model#, Memory Size, Bytes/Sample, Firmware rev
		/// ID
		/// </summary>
		ID,
		/// <summary>
		/// $RT
		/// Response to Abort command
		/// </summary>
		RT
	}

	public enum SOLLATRAStandardRequests
	{
		/// <summary>
		/// $GI
		/// GI
		/// </summary>
		GI,
		/// <summary>
		/// $ST HexString
		/// ST
		/// </summary>
		ST,
		/// <summary>
		/// $GT
		/// GT
		/// </summary>
		GT,
		/// <summary>
		/// $SP HexString
		/// SP
		/// </summary>
		SP,
		
	}

	/// <summary>
	/// Requests and Responses for South Star Protocol Extension
	/// </summary>
	public enum SOLLATRASouthstarResponses
	{
		/// <summary>
		/// DN
		/// </summary>
		DN,
		/// <summary>
		/// DP
		/// </summary>
		DP,
		/// <summary>
		/// DD
		/// </summary>
		DD
	}

	public enum SOLLATRASouthstarRequests
	{
		/// <summary>
		/// AN
		/// </summary>
		AN,
		/// <summary>
		/// AR
		/// </summary>
		AR,
		/// <summary>
		/// AT
		/// </summary>
		AT,
		/// <summary>
		/// AS
		/// </summary>
		AS,
		/// <summary>
		/// SC
		/// </summary>
		SC,
		/// <summary>
		/// AD
		/// </summary>
		AD,
	}

	public enum SOLLATRASouthstarRxModes
	{
		/// <summary>
		/// UNKNOWN is -1, outside the non-negative mode values.
		/// </summary>
		UNKNOWN = -1,
		OFF = 0,
		ASYNC = 1,
		SYNC = 2,
	}

	public enum SOLLATRASouthstarTxModes
	{
		UNKNOWN = -1,
		OFF = 0,
		ON = 1,
	}

	public enum SOLLATRASouthstarSyncModes
	{
		UNKNOWN = -1,
		OFF = 0,
		/// <summary>
		/// Sync modes skip 1: RECIEVE is 2 and GENERATE is 3. Keep these values explicit when
		/// editing.
		/// </summary>
		RECIEVE = 2,
		GENERATE = 3,
	}

	public enum SOLLATRASouthstarSyncActions
	{
		RESET = 1,
	}

	public enum SOLLATRASouthstarActionFields
	{
		/// <summary>
		/// Action that was taken. It's value will either be:
		/// D (Default)
		/// A (As Requested)
		/// P (Previously Set)
		/// </summary>
		D,
		/// <summary>
		/// By position, D is 0, A is 1 and P is 2.
		/// </summary>
		A,
		P
	}

	public enum SOLLATRASouthstarDataFields
	{
		MODERX,
		MODETX,
		MODESYNC,
		SYNCCNT,
		SYNCPRD,
		PINGLEN,
		TXDELAY,
		TXFREQ,
		BLKOUT,
		DT
	}

	// Sea Tag enums:
	public enum SOLLATRASeaTagResponses
	{
		//Argos Tx Timeout value
		HB
	}

	public enum SOLLATRASeaTagRLTCode
	{
		RLT_NONE,
		RLT_TIME,
		RLT_DARK,
		RLT_DT,
		RLT_MINT,
		/// <summary>
		/// RLT_NONE through RLT_MINT take 0 to 4 implicitly, then RLT_RESET jumps to 7. Inserting a
		/// member shifts every implicit value after it.
		/// </summary>
		RLT_RESET = 7
	}

	public enum SOLLATRASeaTagTState
	{
		/// <summary>
		/// States take 0 to 4 in the order listed, so reordering changes their numbers.
		/// </summary>
		TSTATE_OFF,
		TSTATE_SHIPPING,
		TSTATE_READY,
		TSTATE_ONFISH,
		TSTATE_REPORTING
	}

	/// <summary>
	/// Each flag is a single bit, so flags combine with bitwise OR. For example, SURF_DET_VERT |
	/// SURF_DET_DEPTH is 5.
	/// </summary>
	[Flags]
	public enum SOLLATRASeaTagSurfaceDetectionFlags
	{
		SURF_DET_VERT = 1,
		SURF_DET_RF = 2,
		SURF_DET_DEPTH = 4
	}

	[Flags]
	public enum SOLLATRASeaTagDataTransmissionFlags
	{
		/// <summary>
		/// Eight single bits from 1 to 128, which fit in one byte. For example, DAILY | SENSORS is
		/// 6.
		/// </summary>
		DATA_TX_ARCHIVAL = 1 << 0,
		DATA_TX_DAILY = 1 << 1,
		DATA_TX_SENSORS = 1 << 2,
		DATA_TX_HIST_DEPTH = 1 << 3,
		DATA_TX_HIST_ACTIV = 1 << 4,
		DATA_TX_ARCHIVAL_ACQTX = 1 << 5,
		DATA_TX_RT_POSDPT_ONLY = 1 << 6,
		DATA_TX_HRA_GSTAT = 1 << 7,

	}

	[Flags]
	public enum SOLLATRASeaTagHRAControlFlags
	{
		HRA_ON = 1 << 0,
		/// <summary>
		/// Bits 0 and 1 are independent, so HRA_STORE can be set with or without HRA_ON.
		/// </summary>
		HRA_STORE = 1 << 1 //store dsigs in eeprom
	}

	[Flags]
	public enum SOLLATRASeaTagHistogramTimeFlags
	{
		HIST_LOCAL_TIME_REF = 1 << 0 //Generate Histograms using local time
	}

	/// <summary>
	/// Values are implicit from AID = 0, so inserting or reordering a member changes the value of
	/// every member after it.
	/// </summary>
	public enum SOLLATRASeaTagDataField
	{
		AID,	//Tag's Argos ID
		ADDC,
		ATXREP,//ATXREP: Argos Tx Inter-Repetition Period (s)
		ATXPWD,//ATXPWD: Argos Tx Pseudo-Random Delay (s)
		AVTXS,//AVTXS: Argos Tx Mode Start (Y M D h)
		AVTXE,//AVTXE: Argos Tx Mode End (Y M D h)
		AVTXD,//AVTXD: Argos Tx Mode Duty Cycle (mm:mm (5:5))
		ATXNUL,//ATXNUL: Argos Tx Mode Empty (true, false)
		ATXNEG,//ATXNEG: Argos Tx Mode Negative Corrections (true, false)
		MXG,//MXG: Max Depth (22.1 m, Not Enough Data) (m)
		MXO,//MXO: Max Depth Occurred (2003/11/06 07:28:06; 29º25.935, -94º48.458)
		MYG,//MYG: Min Depth (-0.2 m, Not Enough Data) (m)
		MYO,//MYO: Min Depth Occurred (2003/11/06 07:28:06; 29º25.935, -94º48.458)
		MZG,//MZG: Max Temperature
		MZO,//MZO: Max Temperature Occurred (2003/11/06 07:28:06; 29º25.935, -94º48.458)
		MV,//MV: Min Temp (29.33 ºC, Not Enough Data) (ºC)
		MO,//MO: Min Temp Occurred (2003/11/06 07:28:06; 29º25.935, -94º48.458)
		MT,//MT: Min Temp Occurred (2003/11/06 07:28:06; 29º25.935, -94º48.458)
		MS,//MS: Min Sun (Time ago: 2003/11/07 10:36:54; Days: N/A)
		RTCD,//RTCD: RTC interval (sec)
		RTCT,//RTCT: RTC Timer Limit (sec)
		CESR,//CESR: CES Ranges
		CRUSH,//CRUSH: Crush Depth (meters)
		SDET,//SDET: Surface Detection (Vertical; RF; Depth)
		SDET_MD,//SDET_MD: Surface Detection Min Depth (meters)
		PT_LOOPS,//PT_LOOPS: Number of PTT Scan Loops
		PT_DAYS,//PT_DAYS: PTT Day Range(s)
		CLOCK,//CLOCK: Clock Setting (2003/11/15 18:02:30)
		SRATE,//SRATE: Sampling rate (Hz, min sec)
		UID,//UID: UID
		REV,//REV: Firmware Revision (H2)
		SN,//SN: Serial Number
		MODEL,//MODEL: Model
		FIRMWARE,//FIRMWARE: Firmware image
		LOGSIZE,//LOGSIZE: Log file size (Bytes) 137616
		LOGTOTAL,
		DPSIZE,//DPSIZE: Deployment history size (Bytes) 90
		SPSIZE,//SPSIZE: Data DPSIZE: Deployment history size (Bytes) 90
		DTM,//DTM: Bytes transmitted: 2006
		MST,//MST: Log recovery pointer
		RT,//RT: Response to Abort command
		HMD,//HMD: Depth Histogram Memory (bytes)
		HD,//HD: Dive Histogram Memory (bytes)
		HST,//HST: Surface Time Histogram Memory (bytes)
		HS,//HS: Sun Angle Histogram Memory (bytes)
		CDR_DAYS,
		CDR_DR,
		HRA_CTL,
		HRA_COMP,
		SCRIPT,
		MES,
		RT_MES,
		TSTATE,
		RLT_ENABLE,
		RLT_CODE,
		RLT_MINT_TEMP,
		RLT_DT_TEMP,
		RLT_DT_TIME,
		RLT_DARK_TIME,
		MMEM,
		SAMPLE_FRQ,
		DUTY_ON,
		DUTY_OFF,
		AE_THOLD,
		RECMODE,
		SEGMENT_SIZE

	}

}
