/*
 * Holds one record of settings as a plain serializable data object with no behavior of its own.
 * The settings come in four parallel groups, prefixed Stop, Finish, Others and Koul, and each
 * group has the same members with the same starting values; an id, an updatetime and a userid sit
 * beside them. Each public property reads and writes only its own private backing field, so no
 * member depends on another and calls may come in any order. Callers fill the object and read it
 * back, and the class does no checking, conversion or recalculation after construction.
 */
using System;

namespace Model
{
    /// <summary>
    /// Formatters that honor this attribute, such as BinaryFormatter, write out every private
    /// backing field below by its name, not the public properties. Renaming, removing or retyping a
    /// field therefore changes the serialized shape, and stored data written with the old field set
    /// may no longer read back cleanly.
    /// </summary>
    [System.Serializable]
    public class TblConfigReport
    {
        /// <summary>
        /// The constructor does no work, because every starting value comes from the field
        /// initializers, which run before its body. A fresh instance already holds the defaults
        /// shown below. Fields without an initializer hold null for strings, zero for ints and
        /// default(DateTime) for updatetime.
        /// </summary>
        public TblConfigReport()
        { }

        #region Model
        /// <summary>
        /// Backing field for id; it starts at zero, and nothing in the class assigns it except the
        /// id setter.
        /// </summary>
        private int _id;
        /// <summary>
        /// The Stop group starts here and runs through _StopSUDeliveredStrDX. The Finish, Others
        /// and Koul groups that follow repeat this field list with the same initializers, so a
        /// fresh instance has four identical groups until a caller changes one. IsUsed,
        /// IsBlackUsed, IsBlackSegUsed and Flags are plain ints starting at 0, and no code limits
        /// them to 0 or 1.
        /// </summary>
        private int _StopIsUsed = 0;
        /// <summary>
        /// The default pair is 30 and 7200, with the start value below the end value. The setters
        /// accept any int, so a caller can store an end below the start, or a negative value, and
        /// the class keeps it unchanged.
        /// </summary>
        private int _Stopdealsttime = 30;
        private int _Stopdealettime = 7200;
        /// <summary>
        /// Both time values are strings with no initializer, so they read null until set. The class
        /// parses nothing, so any format these strings must follow is kept by whatever code writes
        /// and reads them.
        /// </summary>
        private string _Stopreportstarttime;
        private string _Stopreportendestime;
        /// <summary>
        /// These four counters have no initializer and start at zero. Nothing here increments them
        /// or keeps them consistent with one another, so any total or ratio built from them must be
        /// computed by the caller.
        /// </summary>
        private int _StopDelivered;
        private int _StopUNDelivered;
        private int _StopSUDelivered;
        private int _StopNOStatus;
        /// <summary>
        /// These are the default texts for the three unsuffixed strings. The class compares nothing
        /// against them, and a null or empty value passed to the matching setter is stored as
        /// given.
        /// </summary>
        private string _StopDeliveredStr = "DELIVRD";
        private string _StopUNDeliveredStr = "UNDELIV";
        private string _StopSUDeliveredStr = "REJECT";
        /// <summary>
        /// The defaults 60000 and 125000 leave a gap of 65000 between the two values. No code
        /// checks that RandomStart stays at or below RandomBig, so setting StopRandomStart to
        /// 200000 leaves the pair reading 200000 and 125000.
        /// </summary>
        private int _StopRandomStart = 60000;
        private int _StopRandomBig = 125000;
        /// <summary>
        /// TaskNum starts at zero, and the three identifiers are strings that read null until set.
        /// StopUserID is a string kept apart from the int userid at the bottom of the class, and
        /// nothing keeps the two in step.
        /// </summary>
        private int _StopTaskNum;
        private string _StopUserID;
        private string _StopTaskID;
        private string _StopInterfaceID;
        /// <summary>
        /// This field has no initializer, unlike most of its neighbours, so it reads zero on a
        /// fresh instance.
        /// </summary>
        private int _StopMobileRepeatSleepTime;
        /// <summary>
        /// With the defaults 30 and 70, the two report values sum to 100, while submitfailed stands
        /// alone at 85. The setters do not preserve that sum: after Stopreportsuccess is set to 40,
        /// the pair reads 40 and 70 and adds to 110.
        /// </summary>
        private int _Stopsubmitfailed = 85;
        private int _Stopreportsuccess = 30;
        private int _Stopreportfailed = 70;
        /// <summary>
        /// TimeType starts at 1 rather than zero, and TimeBones starts at 30. Code reading a fresh
        /// instance sees these values, not zeros.
        /// </summary>
        private int _StopTimeType = 1;
        private int _StopTimeBones = 30;
        private int _StopFlags = 0;
        private int _StopIsBlackUsed = 0;
        private int _StopIsBlackSegUsed = 0;
        /// <summary>
        /// MinNums starts at 0. Its property is declared after the four groups' main runs, with the
        /// other groups' MinNums, not beside the rest of the Stop properties.
        /// </summary>
        private int _StopMinNums = 0;
        /// <summary>
        /// Each of the delivered, undelivered and SU-delivered strings has three more variants,
        /// suffixed YD, LT and DX, each with its own default. They are stored apart from the
        /// unsuffixed DeliveredStr, UNDeliveredStr and SUDeliveredStr above, so setting one leaves
        /// all the others as they were.
        /// </summary>
        private string _StopDeliveredStrYD = "DELIVRD";
        private string _StopDeliveredStrLT = "0:0";
        private string _StopDeliveredStrDX = "DELIVRD:000";
        private string _StopUNDeliveredStrYD = "9";
        private string _StopUNDeliveredStrLT = "2:23";
        private string _StopUNDeliveredStrDX = "REJECTD:000";
        private string _StopSUDeliveredStrYD = "127";
        private string _StopSUDeliveredStrLT = "127";
        private string _StopSUDeliveredStrDX = "137";
        /// <summary>
        /// The Finish group matches the Stop group field for field, including every initializer. A
        /// change to a Stop default has to be repeated here and in the Others and Koul groups if
        /// the four groups are to keep starting alike.
        /// </summary>
        private int _FinishIsUsed = 0;
        private int _Finishdealsttime = 30;
        private int _Finishdealettime = 7200;
        private string _Finishreportstarttime;
        private string _Finishreportendestime;
        private int _FinishDelivered;
        private int _FinishUNDelivered;
        private int _FinishSUDelivered;
        private int _FinishNOStatus;
        private string _FinishDeliveredStr = "DELIVRD";
        private string _FinishUNDeliveredStr = "UNDELIV";
        private string _FinishSUDeliveredStr = "REJECT";
        private int _FinishRandomStart = 60000;
        private int _FinishRandomBig = 125000;
        private int _FinishTaskNum;
        private string _FinishUserID;
        private string _FinishTaskID;
        private string _FinishInterfaceID;
        private int _FinishMobileRepeatSleepTime;
        private int _Finishsubmitfailed = 85;
        private int _Finishreportsuccess = 30;
        private int _Finishreportfailed = 70;
        private int _FinishTimeType = 1;
        private int _FinishTimeBones = 30;
        private int _FinishFlags = 0;
        private int _FinishIsBlackUsed = 0;
        private int _FinishIsBlackSegUsed = 0;
        private int _FinishMinNums = 0;
        private string _FinishDeliveredStrYD = "DELIVRD";
        private string _FinishDeliveredStrLT = "0:0";
        private string _FinishDeliveredStrDX = "DELIVRD:000";
        private string _FinishUNDeliveredStrYD = "9";
        private string _FinishUNDeliveredStrLT = "2:23";
        private string _FinishUNDeliveredStrDX = "REJECTD:000";
        private string _FinishSUDeliveredStrYD = "127";
        private string _FinishSUDeliveredStrLT = "127";
        private string _FinishSUDeliveredStrDX = "137";
        /// <summary>
        /// The Others group has the same members and starting values as Stop and Finish, each held
        /// in its own field. A value written to one group is never seen when another group is read.
        /// </summary>
        private int _OthersIsUsed = 0;
        private int _Othersdealsttime = 30;
        private int _Othersdealettime = 7200;
        private string _Othersreportstarttime;
        private string _Othersreportendestime;
        private int _OthersDelivered;
        private int _OthersUNDelivered;
        private int _OthersSUDelivered;
        private int _OthersNOStatus;
        private string _OthersDeliveredStr = "DELIVRD";
        private string _OthersUNDeliveredStr = "UNDELIV";
        private string _OthersSUDeliveredStr = "REJECT";
        private int _OthersRandomStart = 60000;
        private int _OthersRandomBig = 125000;
        private int _OthersTaskNum;
        private string _OthersUserID;
        private string _OthersTaskID;
        private string _OthersInterfaceID;
        private int _OthersMobileRepeatSleepTime;
        private int _Otherssubmitfailed = 85;
        private int _Othersreportsuccess = 30;
        private int _Othersreportfailed = 70;
        private int _OthersTimeType = 1;
        private int _OthersTimeBones = 30;
        private int _OthersFlags = 0;
        private int _OthersIsBlackUsed = 0;
        private int _OthersIsBlackSegUsed = 0;
        private int _OthersMinNums = 0;
        private string _OthersDeliveredStrYD = "DELIVRD";
        private string _OthersDeliveredStrLT = "0:0";
        private string _OthersDeliveredStrDX = "DELIVRD:000";
        private string _OthersUNDeliveredStrYD = "9";
        private string _OthersUNDeliveredStrLT = "2:23";
        private string _OthersUNDeliveredStrDX = "REJECTD:000";
        private string _OthersSUDeliveredStrYD = "127";
        private string _OthersSUDeliveredStrLT = "127";
        private string _OthersSUDeliveredStrDX = "137";
        /// <summary>
        /// The Koul group has the same members and defaults as the other three, though
        /// _KoulSUDeliveredStr is declared before _KoulUNDeliveredStr here. Declaration order
        /// changes no value a property returns.
        /// </summary>
        private int _KoulIsUsed = 0;
        private int _Kouldealsttime = 30;
        private int _Kouldealettime = 7200;
        private string _Koulreportstarttime;
        private string _Koulreportendestime;
        private int _KoulDelivered;
        private int _KoulUNDelivered;
        private int _KoulSUDelivered;
        private int _KoulNOStatus;
        private string _KoulDeliveredStr = "DELIVRD";
        private string _KoulSUDeliveredStr = "REJECT";
        private string _KoulUNDeliveredStr = "UNDELIV";
        private int _KoulRandomStart = 60000;
        private int _KoulRandomBig = 125000;
        private int _KoulTaskNum;
        private string _KoulUserID;
        private string _KoulTaskID;
        private string _KoulInterfaceID;
        private int _KoulMobileRepeatSleepTime;
        private int _Koulsubmitfailed = 85;
        private int _Koulreportsuccess = 30;
        private int _Koulreportfailed = 70;
        private int _KoulTimeType = 1;
        private int _KoulTimeBones = 30;
        private int _KoulFlags = 0;
        private int _KoulIsBlackUsed = 0;
        private int _KoulIsBlackSegUsed = 0;
        private int _KoulMinNums = 0;
        private string _KoulDeliveredStrYD = "DELIVRD";
        private string _KoulDeliveredStrLT = "0:0";
        private string _KoulDeliveredStrDX = "DELIVRD:000";
        private string _KoulUNDeliveredStrYD = "9";
        private string _KoulUNDeliveredStrLT = "2:23";
        private string _KoulUNDeliveredStrDX = "REJECTD:000";
        private string _KoulSUDeliveredStrYD = "127";
        private string _KoulSUDeliveredStrLT = "127";
        private string _KoulSUDeliveredStrDX = "137";
        /// <summary>
        /// This field has no initializer, so it holds default(DateTime) until a caller sets it. No
        /// setter in the class stamps it, so changing any other property leaves updatetime as it
        /// was.
        /// </summary>
        private DateTime _updatetime;
        /// <summary>
        /// Backing field for userid, starting at zero. It is an int, while each group's UserID
        /// field is a string, and the class links none of them.
        /// </summary>
        private int _userid;
        /// <summary>
        /// Each property from here to the end passes straight through to its backing field. The
        /// setter stores the value as given, and the getter returns it, with no validation,
        /// notification or effect on any other field.
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// The Stop properties follow the field order, except that StopSUDeliveredStr comes before
        /// StopUNDeliveredStr. StopMinNums and the Stop YD, LT and DX strings are declared further
        /// down, together with the matching members of the other groups.
        /// </summary>
        public int StopIsUsed
        {
            set { _StopIsUsed = value; }
            get { return _StopIsUsed; }
        }
        public int Stopdealsttime
        {
            set { _Stopdealsttime = value; }
            get { return _Stopdealsttime; }
        }
        public int Stopdealettime
        {
            set { _Stopdealettime = value; }
            get { return _Stopdealettime; }
        }
        /// <summary>
        /// On a fresh instance this getter returns null, since the backing field has no
        /// initializer. Callers that format or parse the value need to handle that case themselves.
        /// </summary>
        public string Stopreportstarttime
        {
            set { _Stopreportstarttime = value; }
            get { return _Stopreportstarttime; }
        }
        public string Stopreportendestime
        {
            set { _Stopreportendestime = value; }
            get { return _Stopreportendestime; }
        }
        /// <summary>
        /// This counter and the three after it return whatever was last stored, zero by default. No
        /// property here derives one of them from the others.
        /// </summary>
        public int StopDelivered
        {
            set { _StopDelivered = value; }
            get { return _StopDelivered; }
        }
        public int StopUNDelivered
        {
            set { _StopUNDelivered = value; }
            get { return _StopUNDelivered; }
        }
        public int StopSUDelivered
        {
            set { _StopSUDelivered = value; }
            get { return _StopSUDelivered; }
        }
        public int StopNOStatus
        {
            set { _StopNOStatus = value; }
            get { return _StopNOStatus; }
        }
        public string StopDeliveredStr
        {
            set { _StopDeliveredStr = value; }
            get { return _StopDeliveredStr; }
        }
        public string StopSUDeliveredStr
        {
            set { _StopSUDeliveredStr = value; }
            get { return _StopSUDeliveredStr; }
        }
        public string StopUNDeliveredStr
        {
            set { _StopUNDeliveredStr = value; }
            get { return _StopUNDeliveredStr; }
        }
        /// <summary>
        /// This setter and StopRandomBig's setter are independent, so the two values can be set in
        /// either order. No intermediate state is rejected, even when start briefly exceeds big.
        /// </summary>
        public int StopRandomStart
        {
            set { _StopRandomStart = value; }
            get { return _StopRandomStart; }
        }
        public int StopRandomBig
        {
            set { _StopRandomBig = value; }
            get { return _StopRandomBig; }
        }
        public int StopTaskNum
        {
            set { _StopTaskNum = value; }
            get { return _StopTaskNum; }
        }
        public string StopUserID
        {
            set { _StopUserID = value; }
            get { return _StopUserID; }
        }
        public string StopTaskID
        {
            set { _StopTaskID = value; }
            get { return _StopTaskID; }
        }
        public string StopInterfaceID
        {
            set { _StopInterfaceID = value; }
            get { return _StopInterfaceID; }
        }
        public int StopMobileRepeatSleepTime
        {
            set { _StopMobileRepeatSleepTime = value; }
            get { return _StopMobileRepeatSleepTime; }
        }
        /// <summary>
        /// These three setters are independent of one another. Writing Stopreportsuccess does not
        /// adjust Stopreportfailed, so a caller that wants the default sum of 100 kept must set
        /// both.
        /// </summary>
        public int Stopsubmitfailed
        {
            set { _Stopsubmitfailed = value; }
            get { return _Stopsubmitfailed; }
        }
        public int Stopreportsuccess
        {
            set { _Stopreportsuccess = value; }
            get { return _Stopreportsuccess; }
        }
        public int Stopreportfailed
        {
            set { _Stopreportfailed = value; }
            get { return _Stopreportfailed; }
        }
        /// <summary>
        /// StopTimeType returns 1 and StopTimeBones returns 30 on a fresh instance. The class does
        /// not check whether either value matches the other.
        /// </summary>
        public int StopTimeType
        {
            set { _StopTimeType = value; }
            get { return _StopTimeType; }
        }
        public int StopTimeBones
        {
            set { _StopTimeBones = value; }
            get { return _StopTimeBones; }
        }
        public int StopFlags
        {
            set { _StopFlags = value; }
            get { return _StopFlags; }
        }
        public int StopIsBlackUsed
        {
            set { _StopIsBlackUsed = value; }
            get { return _StopIsBlackUsed; }
        }
        public int StopIsBlackSegUsed
        {
            set { _StopIsBlackSegUsed = value; }
            get { return _StopIsBlackSegUsed; }
        }
        /// <summary>
        /// The Finish properties mirror the Stop properties one for one, in the same order, each
        /// bound to the Finish field with the same suffix. Reading FinishX never returns a value
        /// written through StopX.
        /// </summary>
        public int FinishIsUsed
        {
            set { _FinishIsUsed = value; }
            get { return _FinishIsUsed; }
        }
        public int Finishdealsttime
        {
            set { _Finishdealsttime = value; }
            get { return _Finishdealsttime; }
        }
        public int Finishdealettime
        {
            set { _Finishdealettime = value; }
            get { return _Finishdealettime; }
        }
        public string Finishreportstarttime
        {
            set { _Finishreportstarttime = value; }
            get { return _Finishreportstarttime; }
        }
        public string Finishreportendestime
        {
            set { _Finishreportendestime = value; }
            get { return _Finishreportendestime; }
        }
        public int FinishDelivered
        {
            set { _FinishDelivered = value; }
            get { return _FinishDelivered; }
        }
        public int FinishUNDelivered
        {
            set { _FinishUNDelivered = value; }
            get { return _FinishUNDelivered; }
        }
        public int FinishSUDelivered
        {
            set { _FinishSUDelivered = value; }
            get { return _FinishSUDelivered; }
        }
        public int FinishNOStatus
        {
            set { _FinishNOStatus = value; }
            get { return _FinishNOStatus; }
        }
        public string FinishDeliveredStr
        {
            set { _FinishDeliveredStr = value; }
            get { return _FinishDeliveredStr; }
        }
        public string FinishSUDeliveredStr
        {
            set { _FinishSUDeliveredStr = value; }
            get { return _FinishSUDeliveredStr; }
        }
        public string FinishUNDeliveredStr
        {
            set { _FinishUNDeliveredStr = value; }
            get { return _FinishUNDeliveredStr; }
        }
        public int FinishRandomStart
        {
            set { _FinishRandomStart = value; }
            get { return _FinishRandomStart; }
        }
        public int FinishRandomBig
        {
            set { _FinishRandomBig = value; }
            get { return _FinishRandomBig; }
        }
        public int FinishTaskNum
        {
            set { _FinishTaskNum = value; }
            get { return _FinishTaskNum; }
        }
        public string FinishUserID
        {
            set { _FinishUserID = value; }
            get { return _FinishUserID; }
        }
        public string FinishTaskID
        {
            set { _FinishTaskID = value; }
            get { return _FinishTaskID; }
        }
        public string FinishInterfaceID
        {
            set { _FinishInterfaceID = value; }
            get { return _FinishInterfaceID; }
        }
        public int FinishMobileRepeatSleepTime
        {
            set { _FinishMobileRepeatSleepTime = value; }
            get { return _FinishMobileRepeatSleepTime; }
        }
        public int Finishsubmitfailed
        {
            set { _Finishsubmitfailed = value; }
            get { return _Finishsubmitfailed; }
        }
        public int Finishreportsuccess
        {
            set { _Finishreportsuccess = value; }
            get { return _Finishreportsuccess; }
        }
        public int Finishreportfailed
        {
            set { _Finishreportfailed = value; }
            get { return _Finishreportfailed; }
        }
        public int FinishTimeType
        {
            set { _FinishTimeType = value; }
            get { return _FinishTimeType; }
        }
        public int FinishTimeBones
        {
            set { _FinishTimeBones = value; }
            get { return _FinishTimeBones; }
        }
        public int FinishFlags
        {
            set { _FinishFlags = value; }
            get { return _FinishFlags; }
        }
        public int FinishIsBlackUsed
        {
            set { _FinishIsBlackUsed = value; }
            get { return _FinishIsBlackUsed; }
        }
        public int FinishIsBlackSegUsed
        {
            set { _FinishIsBlackSegUsed = value; }
            get { return _FinishIsBlackSegUsed; }
        }
        /// <summary>
        /// The Others properties repeat the same sequence and order for the Others fields. Each
        /// property reads and writes only the field whose name it carries.
        /// </summary>
        public int OthersIsUsed
        {
            set { _OthersIsUsed = value; }
            get { return _OthersIsUsed; }
        }
        public int Othersdealsttime
        {
            set { _Othersdealsttime = value; }
            get { return _Othersdealsttime; }
        }
        public int Othersdealettime
        {
            set { _Othersdealettime = value; }
            get { return _Othersdealettime; }
        }
        public string Othersreportstarttime
        {
            set { _Othersreportstarttime = value; }
            get { return _Othersreportstarttime; }
        }
        public string Othersreportendestime
        {
            set { _Othersreportendestime = value; }
            get { return _Othersreportendestime; }
        }
        public int OthersDelivered
        {
            set { _OthersDelivered = value; }
            get { return _OthersDelivered; }
        }
        public int OthersUNDelivered
        {
            set { _OthersUNDelivered = value; }
            get { return _OthersUNDelivered; }
        }
        public int OthersSUDelivered
        {
            set { _OthersSUDelivered = value; }
            get { return _OthersSUDelivered; }
        }
        public int OthersNOStatus
        {
            set { _OthersNOStatus = value; }
            get { return _OthersNOStatus; }
        }
        public string OthersDeliveredStr
        {
            set { _OthersDeliveredStr = value; }
            get { return _OthersDeliveredStr; }
        }
        public string OthersSUDeliveredStr
        {
            set { _OthersSUDeliveredStr = value; }
            get { return _OthersSUDeliveredStr; }
        }
        public string OthersUNDeliveredStr
        {
            set { _OthersUNDeliveredStr = value; }
            get { return _OthersUNDeliveredStr; }
        }
        public int OthersRandomStart
        {
            set { _OthersRandomStart = value; }
            get { return _OthersRandomStart; }
        }
        public int OthersRandomBig
        {
            set { _OthersRandomBig = value; }
            get { return _OthersRandomBig; }
        }
        public int OthersTaskNum
        {
            set { _OthersTaskNum = value; }
            get { return _OthersTaskNum; }
        }
        public string OthersUserID
        {
            set { _OthersUserID = value; }
            get { return _OthersUserID; }
        }
        public string OthersTaskID
        {
            set { _OthersTaskID = value; }
            get { return _OthersTaskID; }
        }
        public string OthersInterfaceID
        {
            set { _OthersInterfaceID = value; }
            get { return _OthersInterfaceID; }
        }
        public int OthersMobileRepeatSleepTime
        {
            set { _OthersMobileRepeatSleepTime = value; }
            get { return _OthersMobileRepeatSleepTime; }
        }
        public int Otherssubmitfailed
        {
            set { _Otherssubmitfailed = value; }
            get { return _Otherssubmitfailed; }
        }
        public int Othersreportsuccess
        {
            set { _Othersreportsuccess = value; }
            get { return _Othersreportsuccess; }
        }
        public int Othersreportfailed
        {
            set { _Othersreportfailed = value; }
            get { return _Othersreportfailed; }
        }
        public int OthersTimeType
        {
            set { _OthersTimeType = value; }
            get { return _OthersTimeType; }
        }
        public int OthersTimeBones
        {
            set { _OthersTimeBones = value; }
            get { return _OthersTimeBones; }
        }
        public int OthersFlags
        {
            set { _OthersFlags = value; }
            get { return _OthersFlags; }
        }
        public int OthersIsBlackUsed
        {
            set { _OthersIsBlackUsed = value; }
            get { return _OthersIsBlackUsed; }
        }
        public int OthersIsBlackSegUsed
        {
            set { _OthersIsBlackSegUsed = value; }
            get { return _OthersIsBlackSegUsed; }
        }
        /// <summary>
        /// The Koul properties repeat the sequence once more, with KoulSUDeliveredStr before
        /// KoulUNDeliveredStr as in the other groups. Each one is bound to its own Koul field.
        /// </summary>
        public int KoulIsUsed
        {
            set { _KoulIsUsed = value; }
            get { return _KoulIsUsed; }
        }
        public int Kouldealsttime
        {
            set { _Kouldealsttime = value; }
            get { return _Kouldealsttime; }
        }
        public int Kouldealettime
        {
            set { _Kouldealettime = value; }
            get { return _Kouldealettime; }
        }
        public string Koulreportstarttime
        {
            set { _Koulreportstarttime = value; }
            get { return _Koulreportstarttime; }
        }
        public string Koulreportendestime
        {
            set { _Koulreportendestime = value; }
            get { return _Koulreportendestime; }
        }
        public int KoulDelivered
        {
            set { _KoulDelivered = value; }
            get { return _KoulDelivered; }
        }
        public int KoulUNDelivered
        {
            set { _KoulUNDelivered = value; }
            get { return _KoulUNDelivered; }
        }
        public int KoulSUDelivered
        {
            set { _KoulSUDelivered = value; }
            get { return _KoulSUDelivered; }
        }
        public int KoulNOStatus
        {
            set { _KoulNOStatus = value; }
            get { return _KoulNOStatus; }
        }
        public string KoulDeliveredStr
        {
            set { _KoulDeliveredStr = value; }
            get { return _KoulDeliveredStr; }
        }
        public string KoulSUDeliveredStr
        {
            set { _KoulSUDeliveredStr = value; }
            get { return _KoulSUDeliveredStr; }
        }
        public string KoulUNDeliveredStr
        {
            set { _KoulUNDeliveredStr = value; }
            get { return _KoulUNDeliveredStr; }
        }
        public int KoulRandomStart
        {
            set { _KoulRandomStart = value; }
            get { return _KoulRandomStart; }
        }
        public int KoulRandomBig
        {
            set { _KoulRandomBig = value; }
            get { return _KoulRandomBig; }
        }
        public int KoulTaskNum
        {
            set { _KoulTaskNum = value; }
            get { return _KoulTaskNum; }
        }
        public string KoulUserID
        {
            set { _KoulUserID = value; }
            get { return _KoulUserID; }
        }
        public string KoulTaskID
        {
            set { _KoulTaskID = value; }
            get { return _KoulTaskID; }
        }
        public string KoulInterfaceID
        {
            set { _KoulInterfaceID = value; }
            get { return _KoulInterfaceID; }
        }
        public int KoulMobileRepeatSleepTime
        {
            set { _KoulMobileRepeatSleepTime = value; }
            get { return _KoulMobileRepeatSleepTime; }
        }
        public int Koulsubmitfailed
        {
            set { _Koulsubmitfailed = value; }
            get { return _Koulsubmitfailed; }
        }
        public int Koulreportsuccess
        {
            set { _Koulreportsuccess = value; }
            get { return _Koulreportsuccess; }
        }
        public int Koulreportfailed
        {
            set { _Koulreportfailed = value; }
            get { return _Koulreportfailed; }
        }
        public int KoulTimeType
        {
            set { _KoulTimeType = value; }
            get { return _KoulTimeType; }
        }
        public int KoulTimeBones
        {
            set { _KoulTimeBones = value; }
            get { return _KoulTimeBones; }
        }
        public int KoulFlags
        {
            set { _KoulFlags = value; }
            get { return _KoulFlags; }
        }
        public int KoulIsBlackUsed
        {
            set { _KoulIsBlackUsed = value; }
            get { return _KoulIsBlackUsed; }
        }
        public int KoulIsBlackSegUsed
        {
            set { _KoulIsBlackSegUsed = value; }
            get { return _KoulIsBlackSegUsed; }
        }
        /// <summary>
        /// The MinNums properties for all four groups sit together here instead of with their
        /// groups. Adding another group means adding a property in this block as well as in the
        /// main run above, or the new field has no public access.
        /// </summary>
        public int StopMinNums
        {
            set { _StopMinNums = value; }
            get { return _StopMinNums; }
        }
        public int FinishMinNums
        {
            set { _FinishMinNums = value; }
            get { return _FinishMinNums; }
        }
        public int KoulMinNums
        {
            set { _KoulMinNums = value; }
            get { return _KoulMinNums; }
        }
        public int OthersMinNums
        {
            set { _OthersMinNums = value; }
            get { return _OthersMinNums; }
        }
        /// <summary>
        /// Next come the suffixed strings, nine for each prefix, in the order Stop, Finish, Koul,
        /// Others. Each property reads and writes only its own field. A fresh instance returns the
        /// same nine default strings for every prefix.
        /// </summary>
        public string StopDeliveredStrYD
        {
            set { _StopDeliveredStrYD = value; }
            get { return _StopDeliveredStrYD; }
        }
        public string StopDeliveredStrLT
        {
            set { _StopDeliveredStrLT = value; }
            get { return _StopDeliveredStrLT; }
        }
        public string StopDeliveredStrDX
        {
            set { _StopDeliveredStrDX = value; }
            get { return _StopDeliveredStrDX; }
        }
        public string StopUNDeliveredStrYD
        {
            set { _StopUNDeliveredStrYD = value; }
            get { return _StopUNDeliveredStrYD; }
        }
        public string StopUNDeliveredStrLT
        {
            set { _StopUNDeliveredStrLT = value; }
            get { return _StopUNDeliveredStrLT; }
        }
        public string StopUNDeliveredStrDX
        {
            set { _StopUNDeliveredStrDX = value; }
            get { return _StopUNDeliveredStrDX; }
        }
        public string StopSUDeliveredStrYD
        {
            set { _StopSUDeliveredStrYD = value; }
            get { return _StopSUDeliveredStrYD; }
        }
        public string StopSUDeliveredStrLT
        {
            set { _StopSUDeliveredStrLT = value; }
            get { return _StopSUDeliveredStrLT; }
        }
        public string StopSUDeliveredStrDX
        {
            set { _StopSUDeliveredStrDX = value; }
            get { return _StopSUDeliveredStrDX; }
        }
        /// <summary>
        /// The Finish YD, LT and DX strings use the same pattern as the Stop ones. Setting
        /// FinishDeliveredStrYD does not change FinishDeliveredStr or any Stop value.
        /// </summary>
        public string FinishDeliveredStrYD
        {
            set { _FinishDeliveredStrYD = value; }
            get { return _FinishDeliveredStrYD; }
        }
        public string FinishDeliveredStrLT
        {
            set { _FinishDeliveredStrLT = value; }
            get { return _FinishDeliveredStrLT; }
        }
        public string FinishDeliveredStrDX
        {
            set { _FinishDeliveredStrDX = value; }
            get { return _FinishDeliveredStrDX; }
        }
        public string FinishUNDeliveredStrYD
        {
            set { _FinishUNDeliveredStrYD = value; }
            get { return _FinishUNDeliveredStrYD; }
        }
        public string FinishUNDeliveredStrLT
        {
            set { _FinishUNDeliveredStrLT = value; }
            get { return _FinishUNDeliveredStrLT; }
        }
        public string FinishUNDeliveredStrDX
        {
            set { _FinishUNDeliveredStrDX = value; }
            get { return _FinishUNDeliveredStrDX; }
        }
        public string FinishSUDeliveredStrYD
        {
            set { _FinishSUDeliveredStrYD = value; }
            get { return _FinishSUDeliveredStrYD; }
        }
        public string FinishSUDeliveredStrLT
        {
            set { _FinishSUDeliveredStrLT = value; }
            get { return _FinishSUDeliveredStrLT; }
        }
        public string FinishSUDeliveredStrDX
        {
            set { _FinishSUDeliveredStrDX = value; }
            get { return _FinishSUDeliveredStrDX; }
        }
        /// <summary>
        /// The Koul suffixed strings come before the Others ones in this block, though the Others
        /// group's fields are declared first. The order here has no effect on stored values.
        /// </summary>
        public string KoulDeliveredStrYD
        {
            set { _KoulDeliveredStrYD = value; }
            get { return _KoulDeliveredStrYD; }
        }
        public string KoulDeliveredStrLT
        {
            set { _KoulDeliveredStrLT = value; }
            get { return _KoulDeliveredStrLT; }
        }
        public string KoulDeliveredStrDX
        {
            set { _KoulDeliveredStrDX = value; }
            get { return _KoulDeliveredStrDX; }
        }
        public string KoulUNDeliveredStrYD
        {
            set { _KoulUNDeliveredStrYD = value; }
            get { return _KoulUNDeliveredStrYD; }
        }
        public string KoulUNDeliveredStrLT
        {
            set { _KoulUNDeliveredStrLT = value; }
            get { return _KoulUNDeliveredStrLT; }
        }
        public string KoulUNDeliveredStrDX
        {
            set { _KoulUNDeliveredStrDX = value; }
            get { return _KoulUNDeliveredStrDX; }
        }
        public string KoulSUDeliveredStrYD
        {
            set { _KoulSUDeliveredStrYD = value; }
            get { return _KoulSUDeliveredStrYD; }
        }
        public string KoulSUDeliveredStrLT
        {
            set { _KoulSUDeliveredStrLT = value; }
            get { return _KoulSUDeliveredStrLT; }
        }
        public string KoulSUDeliveredStrDX
        {
            set { _KoulSUDeliveredStrDX = value; }
            get { return _KoulSUDeliveredStrDX; }
        }
        /// <summary>
        /// The Others suffixed strings close the run of group settings. Like the rest, they return
        /// their initializer defaults until a caller sets them.
        /// </summary>
        public string OthersDeliveredStrYD
        {
            set { _OthersDeliveredStrYD = value; }
            get { return _OthersDeliveredStrYD; }
        }
        public string OthersDeliveredStrLT
        {
            set { _OthersDeliveredStrLT = value; }
            get { return _OthersDeliveredStrLT; }
        }
        public string OthersDeliveredStrDX
        {
            set { _OthersDeliveredStrDX = value; }
            get { return _OthersDeliveredStrDX; }
        }
        public string OthersUNDeliveredStrYD
        {
            set { _OthersUNDeliveredStrYD = value; }
            get { return _OthersUNDeliveredStrYD; }
        }
        public string OthersUNDeliveredStrLT
        {
            set { _OthersUNDeliveredStrLT = value; }
            get { return _OthersUNDeliveredStrLT; }
        }
        public string OthersUNDeliveredStrDX
        {
            set { _OthersUNDeliveredStrDX = value; }
            get { return _OthersUNDeliveredStrDX; }
        }
        public string OthersSUDeliveredStrYD
        {
            set { _OthersSUDeliveredStrYD = value; }
            get { return _OthersSUDeliveredStrYD; }
        }
        public string OthersSUDeliveredStrLT
        {
            set { _OthersSUDeliveredStrLT = value; }
            get { return _OthersSUDeliveredStrLT; }
        }
        public string OthersSUDeliveredStrDX
        {
            set { _OthersSUDeliveredStrDX = value; }
            get { return _OthersSUDeliveredStrDX; }
        }
        /// <summary>
        /// This property returns default(DateTime) until assigned. Nothing else in the class sets
        /// it, so whoever saves or changes the record has to set it for it to hold a meaningful
        /// time.
        /// </summary>
        public DateTime updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }
        /// <summary>
        /// The top-level userid is an int with no link to the four string UserID properties.
        /// Setting one leaves the others as they were.
        /// </summary>
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }
}
