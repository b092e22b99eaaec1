/*
 * Holds the state of one CodeMeter product license: firm and product codes, counts, users, borrow
 * settings and time limits, tied to the CmContainer that carries it. CmTimeExtended adds DateTime
 * conversion and ordering on top of CmTime. A CmLicense is built with its static data, and
 * SetLicenseStatus then fills in counts and users. The expiration setters narrow
 * effectiveExpirationTime to the earliest time seen. IsExpired compares that time with the current
 * time and drives TotalLicenses, AvailableLicenses and FormatExpirationTime.
 */
using CodeMeter;
using System;

namespace LicenseManager
{
    public class CmTimeExtended : CmTime
    {
        // default 
        public CmTimeExtended()
        {
            this.SetTime(0);
        }

        public CmTimeExtended(uint time) : base(time)
        {
            this.SetTime(time);
        }

        // copy
        public CmTimeExtended(CmTime cmTime) : base(cmTime)
        {
            this.SetTime(cmTime.GetTime());
        }

        /// <summary>
        /// The DateTime is converted to UTC first, so the calendar fields hold UTC values.
        /// SecondsSince01_01_2000 is then refreshed from GetTime so it agrees with the fields just
        /// set.
        /// </summary>
        public CmTimeExtended(DateTime dateTime)
        {
            dateTime = dateTime.ToUniversalTime();

            this.Year = (UInt16)dateTime.Year;
            this.Month = (UInt16)dateTime.Month;
            this.Day = (UInt16)dateTime.Day;
            this.Hours = (UInt16)dateTime.Hour;
            this.Minutes = (UInt16)dateTime.Minute;
            this.Seconds = (UInt16)dateTime.Second;
            SecondsSince01_01_2000 = this.GetTime();
        }

        public DateTime ToDateTime()
        {
            return GetDateTime();
        }

        /// <summary>
        /// Orders by GetTime seconds. A null argument returns -1, so this instance ranks as earlier
        /// than null.
        /// </summary>
        public int CompareTo(CmTimeExtended compareTime)
        {
            if (compareTime == null) return -1;

            if (this.GetTime() == compareTime.GetTime())
                return 0;
            if (this.GetTime() < compareTime.GetTime())
                return -1;
            return 1;
        }
    }

    public class CmLicense
    {
        // property
        private UInt32 firmCode;

        // property
        private UInt32 productCode;

        // property
        private UInt32 totalLicenses;

        private UInt32 borrowedLicenses;

        // property
        private UInt32 availableLicenses;

        private UInt32 usedLicenses;
        private String[] users;

        // property
        private UInt32 productItemReference;

        // property
        private UInt32 licenseQuantity;

        // property
        private CmLicenseBorrowType licenseBorrowType;

        /// <summary>
        /// Holds the earliest nonzero time passed to SetExpirationTime or SetBorrowExpirationTime;
        /// null means no limit was ever given.
        /// </summary>
        private CmTimeExtended effectiveExpirationTime;

        // property
        private UInt32 maxBorrowSeconds;

        // property
        private CmContainer cmContainer;

        // property
        private string text;
        private CmTimeExtended maintenacePeriodEnd;

        public CmContainer CmContainer
        {
            get
            {
                return this.cmContainer;
            }
        }
        
        public UInt32 FirmCode
        {
            get
            {
                return this.firmCode;
            }
        }
        
        public UInt32 ProductCode
        {
            get
            {
                return this.productCode;
            }
        }
        
        /// <summary>
        /// Reports 0 once IsExpired is true, whatever count SetLicenseStatus stored.
        /// AvailableLicenses follows the same rule.
        /// </summary>
        public UInt32 TotalLicenses
        {
            get
            {
                if (IsExpired)
                    return 0;
                else
                    return this.totalLicenses;
            }
        }

        public UInt32 BorrowedLicenses
        {
            get
            {
                return this.borrowedLicenses;
            }
        }

        public UInt32 UsedLicenses
        {
            get
            {
                return this.usedLicenses;
            }
        }

        public UInt32 AvailableLicenses
        {
            get
            {
                if (IsExpired)
                    return 0;
                else
                    return this.availableLicenses;
            }
        }

        /// <summary>
        /// Joins user names with '|', so {"a","b"} gives "a|b". The separator is added only when
        /// the result is already non-empty, so a leading empty name adds no separator: {"", "b"}
        /// gives "b".
        /// </summary>
        public String Users
        {
            get
            {
                String result = "";
                foreach(String user in this.users)
                {
                    if (result != "") result += "|";
                    result += user;
                }
                return result;
            }
        }

        public UInt32 ProductItemReference
        {
            get
            {
                return this.productItemReference;
            }
        }

        /// <summary>
        /// Mask and Serial are read through the container, so they always reflect that container's
        /// identity.
        /// </summary>
        public UInt16 Mask
        {
            get
            {
                return this.cmContainer.Mask;
            }
        }

        public UInt32 Serial
        {
            get
            {
                return this.cmContainer.Serial;
            }
        }

        public UInt32 LicenseQuantity
        {
            get
            {
                return this.licenseQuantity;
            }
        }

        public CmLicenseBorrowType LicenseBorrowType
        {
            get
            {
                return this.licenseBorrowType;
            }
        }

        public CmTimeExtended EffectiveExpirationTime
        {
            get
            {
                return this.effectiveExpirationTime;
            }
        }

        public UInt32 MaxBorrowSeconds
        {
            get
            {
                return this.maxBorrowSeconds;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
        }
        
        public CmLicense(CmContainer cmContainer, UInt32 firmCode, UInt32 productCode, UInt32 productItemReference,
            UInt32 licenseQuantity, CmLicenseBorrowType licenseBorrowType, UInt32 maxBorrowSeconds,String text, UInt32 borrowedLicenses)
        {
            this.firmCode = firmCode;
            this.productItemReference = productItemReference;
            this.licenseQuantity = licenseQuantity;
            this.licenseBorrowType = licenseBorrowType;
            this.productCode = productCode;
            this.maxBorrowSeconds = maxBorrowSeconds;
            this.cmContainer = cmContainer;
            this.text = text;
            this.effectiveExpirationTime = null;
            this.totalLicenses = 0;
            this.availableLicenses = 0;
            this.borrowedLicenses = borrowedLicenses;
            // Starting with an empty array lets Users return "" before SetLicenseStatus is called;
            // the counts stay 0 until then.
            this.users = new String[] { };
        }

        /// <summary>
        /// Replaces the counts and the user list as a whole; calling it again overwrites the
        /// previous status.
        /// </summary>
        public void SetLicenseStatus(UInt32 totalLicenses, UInt32 availableLicenses, String[] users, UInt32 usedLicenses)
        {
            this.totalLicenses = totalLicenses;
            this.availableLicenses = availableLicenses;
            this.users = users;
            this.usedLicenses = usedLicenses;
        }

        public void SetExpirationTime(CmTime expirationTime)
        {
            SetEffectiveTime(expirationTime);
        }

        public void SetUsagePeriod()
        {
            throw new Exception("TODO: Read Usage Period.");
        }

        public void SetBorrowExpirationTime(CmTime borrowExpirationTime)
        {
            SetEffectiveTime(borrowExpirationTime);
        }

        /// <summary>
        /// Keeps the earliest nonzero time. Null or zero input is ignored, and an unset or zero
        /// current value is replaced. Otherwise the new time wins only if it is earlier: with a
        /// current value of 1000 seconds, 800 replaces it while 1200 leaves 1000. Because both
        /// expiration setters feed this field, the result is the earlier of the license expiration
        /// and the borrow expiration.
        /// </summary>
        private void SetEffectiveTime(CmTime cmTime)
        {
            if (cmTime != null && cmTime.SecondsSince01_01_2000 != 0)
            {
                // initialize
                if (this.effectiveExpirationTime == null)
                {
                    this.effectiveExpirationTime = new CmTimeExtended(cmTime);
                }
                    // no specified expiration time
                else if (this.effectiveExpirationTime.SecondsSince01_01_2000 == 0)
                {
                    this.effectiveExpirationTime = new CmTimeExtended(cmTime);
                }
                    // else take earliest expiration time
                else if (this.effectiveExpirationTime.SecondsSince01_01_2000 > cmTime.SecondsSince01_01_2000)
                {
                    this.effectiveExpirationTime = new CmTimeExtended(cmTime);
                }
            }
        }
        
        public Boolean IsExpired
        {
            get
            {
                if (this.effectiveExpirationTime == null) return false;

                // The CmTimeExtended constructor converts Now to UTC before the comparison.
                CmTimeExtended today = new CmTimeExtended(DateTime.Now);

                // The license counts as not expired only while the expiration is strictly later
                // than now. An expiration equal to the current second already counts as expired.
                if (effectiveExpirationTime.CompareTo(today) > 0)
                    return false;
                return true;
            }
        }

        public CmTimeExtended MaintenancePeriodEnd
        {
            get
            {
                 return this.maintenacePeriodEnd;
            }
        }

        /// <summary>
        /// Only the constructor that takes a ticket sets this; the other constructor leaves it
        /// null.
        /// </summary>
        public String Ticket { get; }

        public CmLicense(
            CmContainer cmContainer,
            UInt32 firmCode,
            UInt32 productCode,
            UInt32 productItemReference,
            UInt32 licenseQuantity,
            CmLicenseBorrowType licenseBorrowType,
            UInt32 maxBorrowSeconds,
            String text,
            UInt32 borrowedLicenses,
            String ticket)
            : this(cmContainer, firmCode, productCode, productItemReference, licenseQuantity, licenseBorrowType, maxBorrowSeconds, text, borrowedLicenses)
        {
            Ticket = ticket;
        }

        public void SetMaintenancePeriodEnd(CmTime cmTime)
        {
            UpdateTimeExtended(cmTime, ref this.maintenacePeriodEnd);
        }

        /// <summary>
        /// Applies the same earliest-nonzero-time rule as SetEffectiveTime, but to whichever field
        /// is passed by ref. The caller's field is replaced with a new CmTimeExtended copy of the
        /// input.
        /// </summary>
        private void UpdateTimeExtended(CmTime cmTime, ref CmTimeExtended property)
        {
            if (cmTime == null || cmTime.SecondsSince01_01_2000 == 0) return;

            // initialize
            if (property == null)
            {
                property = new CmTimeExtended(cmTime);
            }
            // no specified expiration time
            else if (property.SecondsSince01_01_2000 == 0)
            {
                property = new CmTimeExtended(cmTime);
            }
            // else take earliest expiration time
            else if (property.SecondsSince01_01_2000 > cmTime.SecondsSince01_01_2000)
            {
                property = new CmTimeExtended(cmTime);
            }
        }

        /// <summary>
        /// Returns "-" when no expiration was set and "expired" once IsExpired holds. Otherwise it
        /// returns the expiration converted to local time, in short date and short time format.
        /// </summary>
        public string FormatExpirationTime()
        {
            if (EffectiveExpirationTime == null)
            {
                return "-";
            }
            else if (IsExpired)
            {
                return "expired";
            }
            else
            {
                var dt = EffectiveExpirationTime.ToDateTime().ToLocalTime();
                return dt.ToShortDateString() + " " + dt.ToShortTimeString();
            }
        }

        /// <summary>
        /// For Text "X", FirmCode 10 and ProductCode 20, the result is "X (10:20)".
        /// </summary>
        public string FormatName()
        {
            return string.Format("{0} ({1}:{2})", Text, FirmCode, ProductCode);
        }

        /// <summary>
        /// A remote server shows its stored address, and a local server shows the loopback literal.
        /// </summary>
        public string FormatServer()
        {
            return  this.CmContainer.Server.IsRemote
                                ? this.CmContainer.Server.IpAddress
                                : "127.0.0.1";
        }
    }
}
