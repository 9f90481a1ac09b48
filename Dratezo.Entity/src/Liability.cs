/*
 * Holds one client's liabilities as a single LINQ to SQL row of dbo.Liability, which can also be
 * sent through a data contract serializer. The row is keyed by a client Guid and carries
 * twenty-four groups of three values: an amount, a term in years stored as a byte, and a rate. The
 * groups cover a provident fund, ten house loans, ten consumer loans, a credit card loan, an other
 * loan and an other debt. Each property setter ignores an assignment equal to the current value;
 * otherwise it raises PropertyChanging, writes its backing field, then raises PropertyChanged, so
 * an observer can see every edit made through the properties. Initialize runs from the constructor
 * and from the OnDeserializing callback, so setup placed there covers both ways an instance comes
 * into being.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Dratezo.Entity
{
    /// <summary>
    /// Maps the class to the dbo.Liability table. Every column attribute below uses
    /// UpdateCheck.Never, so LINQ to SQL leaves all of these columns out of its optimistic
    /// concurrency comparison when it builds UPDATE and DELETE statements for this entity.
    /// </summary>
    [Table(Name = "dbo.Liability")]
    [DataContract]
    public class Liability : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single static instance is shared by every object and every property, which avoids an
        /// allocation on each set. Because the same instance is always sent, a PropertyChanging
        /// handler cannot tell from its arguments which property is about to change. It has to wait
        /// for the PropertyChanged call that follows, which carries the name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// The column attributes name these private fields as Storage, so LINQ to SQL reads and
        /// writes them directly when it loads a row. Values loaded from the database therefore do
        /// not pass through the setters and raise no events. Only assignments made through the
        /// public properties notify listeners.
        /// </summary>
        private System.Guid _ClientId;
        /// <summary>
        /// Monetary amounts are decimal, and their columns are Decimal(18,2): at most 16 digits
        /// before the point and 2 after.
        /// </summary>
        private decimal _ProvidentFund;
        /// <summary>
        /// Terms are byte, 0 to 255, the same range as the TinyInt columns they map to, so every
        /// value of the field fits its column. A caller converting an int must cast; in an
        /// unchecked context (byte)300 wraps to 300 - 256 = 44.
        /// </summary>
        private byte _ProvidentFundYears;
        /// <summary>
        /// Rates map to Decimal(18,8) columns: at most 10 digits before the point and 8 after.
        /// </summary>
        private decimal _ProvidentFundRate;
        /// <summary>
        /// The ten house-loan slots are separate fields rather than a collection. Adding an
        /// eleventh slot needs a new field, a new mapped property, a new column and renumbered
        /// DataMember orders for every member after it.
        /// </summary>
        private decimal _HouseLoan1;
        private byte _HouseLoan1Years;
        private decimal _HouseLoan1Rate;
        private decimal _HouseLoan2;
        private byte _HouseLoan2Years;
        private decimal _HouseLoan2Rate;
        private decimal _HouseLoan3;
        private byte _HouseLoan3Years;
        private decimal _HouseLoan3Rate;
        private decimal _HouseLoan4;
        private byte _HouseLoan4Years;
        private decimal _HouseLoan4Rate;
        private decimal _HouseLoan5;
        private byte _HouseLoan5Years;
        private decimal _HouseLoan5Rate;
        private decimal _HouseLoan6;
        private byte _HouseLoan6Years;
        private decimal _HouseLoan6Rate;
        private decimal _HouseLoan7;
        private byte _HouseLoan7Years;
        private decimal _HouseLoan7Rate;
        private decimal _HouseLoan8;
        private byte _HouseLoan8Years;
        private decimal _HouseLoan8Rate;
        private decimal _HouseLoan9;
        private byte _HouseLoan9Years;
        private decimal _HouseLoan9Rate;
        private decimal _HouseLoan10;
        private byte _HouseLoan10Years;
        private decimal _HouseLoan10Rate;
        /// <summary>
        /// The ten consumer-loan slots have the same layout as the house loans: an amount, then
        /// years, then a rate for each numbered slot.
        /// </summary>
        private decimal _ConsumerLoan1;
        private byte _ConsumerLoan1Years;
        private decimal _ConsumerLoan1Rate;
        private decimal _ConsumerLoan2;
        private byte _ConsumerLoan2Years;
        private decimal _ConsumerLoan2Rate;
        private decimal _ConsumerLoan3;
        private byte _ConsumerLoan3Years;
        private decimal _ConsumerLoan3Rate;
        private decimal _ConsumerLoan4;
        private byte _ConsumerLoan4Years;
        private decimal _ConsumerLoan4Rate;
        private decimal _ConsumerLoan5;
        private byte _ConsumerLoan5Years;
        private decimal _ConsumerLoan5Rate;
        private decimal _ConsumerLoan6;
        private byte _ConsumerLoan6Years;
        private decimal _ConsumerLoan6Rate;
        private decimal _ConsumerLoan7;
        private byte _ConsumerLoan7Years;
        private decimal _ConsumerLoan7Rate;
        private decimal _ConsumerLoan8;
        private byte _ConsumerLoan8Years;
        private decimal _ConsumerLoan8Rate;
        private decimal _ConsumerLoan9;
        private byte _ConsumerLoan9Years;
        private decimal _ConsumerLoan9Rate;
        private decimal _ConsumerLoan10;
        private byte _ConsumerLoan10Years;
        private decimal _ConsumerLoan10Rate;
        /// <summary>
        /// The credit card, other loan and other debt groups each hold a single slot and close out
        /// the column list.
        /// </summary>
        private decimal _CreditCardLoan;
        private byte _CreditCardLoanYears;
        private decimal _CreditCardLoanRate;
        private decimal _OtherLoan;
        private byte _OtherLoanYears;
        private decimal _OtherLoanRate;
        private decimal _OtherDebt;
        private byte _OtherDebtYears;
        /// <summary>
        /// Only rate field declared nullable. A new instance starts with it null, while every other
        /// field starts at zero or at an empty Guid.
        /// </summary>
        private System.Nullable<decimal> _OtherDebtRate;

        /// <summary>
        /// The only constructor. Object initializers and LINQ to SQL materialization both start
        /// here before any column values are applied.
        /// </summary>
        public Liability()
        {
            // Routes construction through Initialize, which deserialization also calls, so both
            // paths share one setup.
            this.Initialize();
        }

        /// <summary>
        /// ClientId is the only primary-key column, so it is the value LINQ to SQL uses to pick the
        /// dbo.Liability row this object reads and updates. Order 1 places it first in serialized
        /// output, ahead of the 72 liability members.
        /// </summary>
        [ColumnAttribute(Storage = "_ClientId", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 1)]
        public System.Guid ClientId
        {
            get
            {
                return this._ClientId;
            }
            set
            {
                // Guid inequality compares the full 128-bit value. Reassigning the same identifier
                // raises neither event, so a tracker does not mark the key as touched.
                if ((this._ClientId != value))
                {
                    // Raised before the write, so a handler that reads ClientId here still sees
                    // the old key. If a handler throws, the field stays unchanged and
                    // PropertyChanged is not raised.
                    this.SendPropertyChanging();
                    this._ClientId = value;
                    // Raised only after the field holds the new value, so a handler reading
                    // ClientId sees the updated key.
                    this.SendPropertyChanged("ClientId");
                }
            }
        }

        /// <summary>
        /// The 2 in Decimal(18,2) is the column scale. An amount with more than two fractional
        /// digits, such as 1234.567, is not kept with that precision after a save and reload, and
        /// an amount with more than 16 integer digits does not fit the column.
        /// </summary>
        [ColumnAttribute(Storage = "_ProvidentFund", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 2)]
        public decimal ProvidentFund
        {
            get
            {
                return this._ProvidentFund;
            }
            set
            {
                // Decimal equality compares numeric value and ignores scale. Assigning 100.00m
                // over a stored 100.0m counts as no change: no events are raised and the field
                // keeps 100.0m with its original scale.
                if ((this._ProvidentFund != value))
                {
                    // The changing notification goes out before the field write, which gives a
                    // tracker a chance to record the old value.
                    this.SendPropertyChanging();
                    this._ProvidentFund = value;
                    this.SendPropertyChanged("ProvidentFund");
                }
            }
        }

        /// <summary>
        /// TinyInt NOT NULL matches the byte field exactly. Zero is a legal, storable term, and it
        /// is also the default on a new instance.
        /// </summary>
        [ColumnAttribute(Storage = "_ProvidentFundYears", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 3)]
        public byte ProvidentFundYears
        {
            get
            {
                return this._ProvidentFundYears;
            }
            set
            {
                // A byte comparison, so any term from 0 through 255 can be set. The setter does
                // not check the term against the amount or the rate.
                if ((this._ProvidentFundYears != value))
                {
                    // Notification happens per property. Updating amount, years and rate of one
                    // group raises three changing and three changed pairs, one pair per assignment
                    // that actually differs.
                    this.SendPropertyChanging();
                    this._ProvidentFundYears = value;
                    this.SendPropertyChanged("ProvidentFundYears");
                }
            }
        }

        /// <summary>
        /// A Decimal(18,8) rate such as 0.0375 fits exactly. A value like 12345678901.5 has 11
        /// integer digits, more than the 10 the column allows.
        /// </summary>
        [ColumnAttribute(Storage = "_ProvidentFundRate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 4)]
        public decimal ProvidentFundRate
        {
            get
            {
                return this._ProvidentFundRate;
            }
            set
            {
                // Like the amount setters, this compares numeric value only, so 0.05m and 0.0500m
                // are treated as equal and cause no notification.
                if ((this._ProvidentFundRate != value))
                {
                    this.SendPropertyChanging();
                    this._ProvidentFundRate = value;
                    this.SendPropertyChanged("ProvidentFundRate");
                }
            }
        }

        /// <summary>
        /// The house loans take serialization orders in steps of three: slot n uses 3n+2 for the
        /// amount, 3n+3 for years and 3n+4 for the rate. Slot 1 therefore uses orders 5, 6 and 7,
        /// and slot 10 uses 32, 33 and 34.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan1", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 5)]
        public decimal HouseLoan1
        {
            get
            {
                return this._HouseLoan1;
            }
            set
            {
                // On a fresh instance the field is 0, so assigning 0 raises nothing. A form that
                // writes zeros into empty slots does not mark the entity as changed.
                if ((this._HouseLoan1 != value))
                {
                    this.SendPropertyChanging();
                    // The write sits between the two notifications. Moving it after
                    // SendPropertyChanged would let changed handlers read a stale amount.
                    this._HouseLoan1 = value;
                    this.SendPropertyChanged("HouseLoan1");
                }
            }
        }

        /// <summary>
        /// By the 3n+3 rule, HouseLoan1 years uses order 6.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan1Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 6)]
        public byte HouseLoan1Years
        {
            get
            {
                return this._HouseLoan1Years;
            }
            set
            {
                if ((this._HouseLoan1Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan1Years = value;
                    this.SendPropertyChanged("HouseLoan1Years");
                }
            }
        }

        /// <summary>
        /// By the 3n+4 rule, HouseLoan1 rate uses order 7. It closes the first house-loan triple.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan1Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 7)]
        public decimal HouseLoan1Rate
        {
            get
            {
                return this._HouseLoan1Rate;
            }
            set
            {
                // The setter accepts any decimal, including negative or zero rates. Any range rule
                // has to be enforced by callers.
                if ((this._HouseLoan1Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan1Rate = value;
                    this.SendPropertyChanged("HouseLoan1Rate");
                }
            }
        }

        /// <summary>
        /// By the 3n+2 rule, house loan slot 2 starts at order 8.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan2", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 8)]
        public decimal HouseLoan2
        {
            get
            {
                return this._HouseLoan2;
            }
            set
            {
                // Each slot is independent, so setting HouseLoan2 never touches HouseLoan1 or any
                // other slot's fields or events.
                if ((this._HouseLoan2 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan2 = value;
                    this.SendPropertyChanged("HouseLoan2");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan2Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 9)]
        public byte HouseLoan2Years
        {
            get
            {
                return this._HouseLoan2Years;
            }
            set
            {
                if ((this._HouseLoan2Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan2Years = value;
                    this.SendPropertyChanged("HouseLoan2Years");
                }
            }
        }

        /// <summary>
        /// HouseLoan2 rate uses order 10, which completes the triple 8, 9, 10.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan2Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 10)]
        public decimal HouseLoan2Rate
        {
            get
            {
                return this._HouseLoan2Rate;
            }
            set
            {
                if ((this._HouseLoan2Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan2Rate = value;
                    this.SendPropertyChanged("HouseLoan2Rate");
                }
            }
        }

        /// <summary>
        /// Slot 3 uses orders 11, 12 and 13.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan3", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 11)]
        public decimal HouseLoan3
        {
            get
            {
                return this._HouseLoan3;
            }
            set
            {
                if ((this._HouseLoan3 != value))
                {
                    // Handlers run synchronously on the thread that calls the setter, before the
                    // assignment completes.
                    this.SendPropertyChanging();
                    this._HouseLoan3 = value;
                    this.SendPropertyChanged("HouseLoan3");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan3Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 12)]
        public byte HouseLoan3Years
        {
            get
            {
                return this._HouseLoan3Years;
            }
            set
            {
                if ((this._HouseLoan3Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan3Years = value;
                    this.SendPropertyChanged("HouseLoan3Years");
                }
            }
        }

        /// <summary>
        /// Order 13 closes slot 3. The next slot begins at 14.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan3Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 13)]
        public decimal HouseLoan3Rate
        {
            get
            {
                return this._HouseLoan3Rate;
            }
            set
            {
                if ((this._HouseLoan3Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan3Rate = value;
                    this.SendPropertyChanged("HouseLoan3Rate");
                }
            }
        }

        /// <summary>
        /// Slot 4 uses orders 14, 15 and 16.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan4", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 14)]
        public decimal HouseLoan4
        {
            get
            {
                return this._HouseLoan4;
            }
            set
            {
                if ((this._HouseLoan4 != value))
                {
                    this.SendPropertyChanging();
                    // If a PropertyChanged handler throws after this line, the new amount is
                    // already stored, and the caller sees the exception with the field updated.
                    this._HouseLoan4 = value;
                    this.SendPropertyChanged("HouseLoan4");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan4Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 15)]
        public byte HouseLoan4Years
        {
            get
            {
                return this._HouseLoan4Years;
            }
            set
            {
                if ((this._HouseLoan4Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan4Years = value;
                    this.SendPropertyChanged("HouseLoan4Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan4Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 16)]
        public decimal HouseLoan4Rate
        {
            get
            {
                return this._HouseLoan4Rate;
            }
            set
            {
                if ((this._HouseLoan4Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan4Rate = value;
                    this.SendPropertyChanged("HouseLoan4Rate");
                }
            }
        }

        /// <summary>
        /// Slot 5 uses orders 17, 18 and 19.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan5", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 17)]
        public decimal HouseLoan5
        {
            get
            {
                return this._HouseLoan5;
            }
            set
            {
                if ((this._HouseLoan5 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan5 = value;
                    this.SendPropertyChanged("HouseLoan5");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan5Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 18)]
        public byte HouseLoan5Years
        {
            get
            {
                return this._HouseLoan5Years;
            }
            set
            {
                if ((this._HouseLoan5Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan5Years = value;
                    this.SendPropertyChanged("HouseLoan5Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan5Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 19)]
        public decimal HouseLoan5Rate
        {
            get
            {
                return this._HouseLoan5Rate;
            }
            set
            {
                if ((this._HouseLoan5Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan5Rate = value;
                    this.SendPropertyChanged("HouseLoan5Rate");
                }
            }
        }

        /// <summary>
        /// Slot 6 uses orders 20, 21 and 22.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan6", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 20)]
        public decimal HouseLoan6
        {
            get
            {
                return this._HouseLoan6;
            }
            set
            {
                if ((this._HouseLoan6 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan6 = value;
                    this.SendPropertyChanged("HouseLoan6");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan6Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 21)]
        public byte HouseLoan6Years
        {
            get
            {
                return this._HouseLoan6Years;
            }
            set
            {
                if ((this._HouseLoan6Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan6Years = value;
                    this.SendPropertyChanged("HouseLoan6Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan6Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 22)]
        public decimal HouseLoan6Rate
        {
            get
            {
                return this._HouseLoan6Rate;
            }
            set
            {
                if ((this._HouseLoan6Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan6Rate = value;
                    this.SendPropertyChanged("HouseLoan6Rate");
                }
            }
        }

        /// <summary>
        /// Slot 7 uses orders 23, 24 and 25.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan7", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 23)]
        public decimal HouseLoan7
        {
            get
            {
                return this._HouseLoan7;
            }
            set
            {
                if ((this._HouseLoan7 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan7 = value;
                    this.SendPropertyChanged("HouseLoan7");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan7Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 24)]
        public byte HouseLoan7Years
        {
            get
            {
                return this._HouseLoan7Years;
            }
            set
            {
                if ((this._HouseLoan7Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan7Years = value;
                    this.SendPropertyChanged("HouseLoan7Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan7Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 25)]
        public decimal HouseLoan7Rate
        {
            get
            {
                return this._HouseLoan7Rate;
            }
            set
            {
                if ((this._HouseLoan7Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan7Rate = value;
                    this.SendPropertyChanged("HouseLoan7Rate");
                }
            }
        }

        /// <summary>
        /// Slot 8 uses orders 26, 27 and 28.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan8", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 26)]
        public decimal HouseLoan8
        {
            get
            {
                return this._HouseLoan8;
            }
            set
            {
                if ((this._HouseLoan8 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan8 = value;
                    this.SendPropertyChanged("HouseLoan8");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan8Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 27)]
        public byte HouseLoan8Years
        {
            get
            {
                return this._HouseLoan8Years;
            }
            set
            {
                if ((this._HouseLoan8Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan8Years = value;
                    this.SendPropertyChanged("HouseLoan8Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan8Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 28)]
        public decimal HouseLoan8Rate
        {
            get
            {
                return this._HouseLoan8Rate;
            }
            set
            {
                if ((this._HouseLoan8Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan8Rate = value;
                    this.SendPropertyChanged("HouseLoan8Rate");
                }
            }
        }

        /// <summary>
        /// Slot 9 uses orders 29, 30 and 31.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan9", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 29)]
        public decimal HouseLoan9
        {
            get
            {
                return this._HouseLoan9;
            }
            set
            {
                if ((this._HouseLoan9 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan9 = value;
                    this.SendPropertyChanged("HouseLoan9");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan9Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 30)]
        public byte HouseLoan9Years
        {
            get
            {
                return this._HouseLoan9Years;
            }
            set
            {
                if ((this._HouseLoan9Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan9Years = value;
                    this.SendPropertyChanged("HouseLoan9Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan9Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 31)]
        public decimal HouseLoan9Rate
        {
            get
            {
                return this._HouseLoan9Rate;
            }
            set
            {
                if ((this._HouseLoan9Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan9Rate = value;
                    this.SendPropertyChanged("HouseLoan9Rate");
                }
            }
        }

        /// <summary>
        /// Slot 10, the last house loan, uses orders 32, 33 and 34. Order 35 goes to the first
        /// consumer loan.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan10", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 32)]
        public decimal HouseLoan10
        {
            get
            {
                return this._HouseLoan10;
            }
            set
            {
                if ((this._HouseLoan10 != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan10 = value;
                    this.SendPropertyChanged("HouseLoan10");
                }
            }
        }

        [ColumnAttribute(Storage = "_HouseLoan10Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 33)]
        public byte HouseLoan10Years
        {
            get
            {
                return this._HouseLoan10Years;
            }
            set
            {
                if ((this._HouseLoan10Years != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan10Years = value;
                    this.SendPropertyChanged("HouseLoan10Years");
                }
            }
        }

        /// <summary>
        /// Order 34 ends the house-loan block. Renumbering anything here shifts the serialized
        /// element sequence that both sender and receiver must agree on.
        /// </summary>
        [ColumnAttribute(Storage = "_HouseLoan10Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 34)]
        public decimal HouseLoan10Rate
        {
            get
            {
                return this._HouseLoan10Rate;
            }
            set
            {
                if ((this._HouseLoan10Rate != value))
                {
                    this.SendPropertyChanging();
                    this._HouseLoan10Rate = value;
                    this.SendPropertyChanged("HouseLoan10Rate");
                }
            }
        }

        /// <summary>
        /// The consumer loans continue the step of three with an offset: slot n uses 3n+32, 3n+33
        /// and 3n+34. Slot 1 therefore uses 35, 36 and 37.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan1", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 35)]
        public decimal ConsumerLoan1
        {
            get
            {
                return this._ConsumerLoan1;
            }
            set
            {
                // The same value-equality guard as the house loans. Assigning the loaded amount
                // back to the property raises no events.
                if ((this._ConsumerLoan1 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan1 = value;
                    this.SendPropertyChanged("ConsumerLoan1");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan1Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 36)]
        public byte ConsumerLoan1Years
        {
            get
            {
                return this._ConsumerLoan1Years;
            }
            set
            {
                if ((this._ConsumerLoan1Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan1Years = value;
                    this.SendPropertyChanged("ConsumerLoan1Years");
                }
            }
        }

        /// <summary>
        /// Consumer slot 1 rate uses order 37, from 3·1+34.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan1Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 37)]
        public decimal ConsumerLoan1Rate
        {
            get
            {
                return this._ConsumerLoan1Rate;
            }
            set
            {
                if ((this._ConsumerLoan1Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan1Rate = value;
                    this.SendPropertyChanged("ConsumerLoan1Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 2 uses orders 38, 39 and 40.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan2", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 38)]
        public decimal ConsumerLoan2
        {
            get
            {
                return this._ConsumerLoan2;
            }
            set
            {
                if ((this._ConsumerLoan2 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan2 = value;
                    this.SendPropertyChanged("ConsumerLoan2");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan2Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 39)]
        public byte ConsumerLoan2Years
        {
            get
            {
                return this._ConsumerLoan2Years;
            }
            set
            {
                if ((this._ConsumerLoan2Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan2Years = value;
                    this.SendPropertyChanged("ConsumerLoan2Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan2Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 40)]
        public decimal ConsumerLoan2Rate
        {
            get
            {
                return this._ConsumerLoan2Rate;
            }
            set
            {
                if ((this._ConsumerLoan2Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan2Rate = value;
                    this.SendPropertyChanged("ConsumerLoan2Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 3 uses orders 41, 42 and 43.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan3", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 41)]
        public decimal ConsumerLoan3
        {
            get
            {
                return this._ConsumerLoan3;
            }
            set
            {
                if ((this._ConsumerLoan3 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan3 = value;
                    this.SendPropertyChanged("ConsumerLoan3");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan3Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 42)]
        public byte ConsumerLoan3Years
        {
            get
            {
                return this._ConsumerLoan3Years;
            }
            set
            {
                if ((this._ConsumerLoan3Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan3Years = value;
                    this.SendPropertyChanged("ConsumerLoan3Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan3Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 43)]
        public decimal ConsumerLoan3Rate
        {
            get
            {
                return this._ConsumerLoan3Rate;
            }
            set
            {
                if ((this._ConsumerLoan3Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan3Rate = value;
                    this.SendPropertyChanged("ConsumerLoan3Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 4 uses orders 44, 45 and 46.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan4", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 44)]
        public decimal ConsumerLoan4
        {
            get
            {
                return this._ConsumerLoan4;
            }
            set
            {
                if ((this._ConsumerLoan4 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan4 = value;
                    this.SendPropertyChanged("ConsumerLoan4");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan4Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 45)]
        public byte ConsumerLoan4Years
        {
            get
            {
                return this._ConsumerLoan4Years;
            }
            set
            {
                if ((this._ConsumerLoan4Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan4Years = value;
                    this.SendPropertyChanged("ConsumerLoan4Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan4Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 46)]
        public decimal ConsumerLoan4Rate
        {
            get
            {
                return this._ConsumerLoan4Rate;
            }
            set
            {
                if ((this._ConsumerLoan4Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan4Rate = value;
                    this.SendPropertyChanged("ConsumerLoan4Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 5 uses orders 47, 48 and 49.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan5", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 47)]
        public decimal ConsumerLoan5
        {
            get
            {
                return this._ConsumerLoan5;
            }
            set
            {
                if ((this._ConsumerLoan5 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan5 = value;
                    this.SendPropertyChanged("ConsumerLoan5");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan5Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 48)]
        public byte ConsumerLoan5Years
        {
            get
            {
                return this._ConsumerLoan5Years;
            }
            set
            {
                if ((this._ConsumerLoan5Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan5Years = value;
                    this.SendPropertyChanged("ConsumerLoan5Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan5Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 49)]
        public decimal ConsumerLoan5Rate
        {
            get
            {
                return this._ConsumerLoan5Rate;
            }
            set
            {
                if ((this._ConsumerLoan5Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan5Rate = value;
                    this.SendPropertyChanged("ConsumerLoan5Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 6 uses orders 50, 51 and 52.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan6", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 50)]
        public decimal ConsumerLoan6
        {
            get
            {
                return this._ConsumerLoan6;
            }
            set
            {
                if ((this._ConsumerLoan6 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan6 = value;
                    this.SendPropertyChanged("ConsumerLoan6");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan6Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 51)]
        public byte ConsumerLoan6Years
        {
            get
            {
                return this._ConsumerLoan6Years;
            }
            set
            {
                if ((this._ConsumerLoan6Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan6Years = value;
                    this.SendPropertyChanged("ConsumerLoan6Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan6Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 52)]
        public decimal ConsumerLoan6Rate
        {
            get
            {
                return this._ConsumerLoan6Rate;
            }
            set
            {
                if ((this._ConsumerLoan6Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan6Rate = value;
                    this.SendPropertyChanged("ConsumerLoan6Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 7 uses orders 53, 54 and 55.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan7", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 53)]
        public decimal ConsumerLoan7
        {
            get
            {
                return this._ConsumerLoan7;
            }
            set
            {
                if ((this._ConsumerLoan7 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan7 = value;
                    this.SendPropertyChanged("ConsumerLoan7");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan7Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 54)]
        public byte ConsumerLoan7Years
        {
            get
            {
                return this._ConsumerLoan7Years;
            }
            set
            {
                if ((this._ConsumerLoan7Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan7Years = value;
                    this.SendPropertyChanged("ConsumerLoan7Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan7Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 55)]
        public decimal ConsumerLoan7Rate
        {
            get
            {
                return this._ConsumerLoan7Rate;
            }
            set
            {
                if ((this._ConsumerLoan7Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan7Rate = value;
                    this.SendPropertyChanged("ConsumerLoan7Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 8 uses orders 56, 57 and 58.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan8", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 56)]
        public decimal ConsumerLoan8
        {
            get
            {
                return this._ConsumerLoan8;
            }
            set
            {
                if ((this._ConsumerLoan8 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan8 = value;
                    this.SendPropertyChanged("ConsumerLoan8");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan8Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 57)]
        public byte ConsumerLoan8Years
        {
            get
            {
                return this._ConsumerLoan8Years;
            }
            set
            {
                if ((this._ConsumerLoan8Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan8Years = value;
                    this.SendPropertyChanged("ConsumerLoan8Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan8Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 58)]
        public decimal ConsumerLoan8Rate
        {
            get
            {
                return this._ConsumerLoan8Rate;
            }
            set
            {
                if ((this._ConsumerLoan8Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan8Rate = value;
                    this.SendPropertyChanged("ConsumerLoan8Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 9 uses orders 59, 60 and 61.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan9", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 59)]
        public decimal ConsumerLoan9
        {
            get
            {
                return this._ConsumerLoan9;
            }
            set
            {
                if ((this._ConsumerLoan9 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan9 = value;
                    this.SendPropertyChanged("ConsumerLoan9");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan9Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 60)]
        public byte ConsumerLoan9Years
        {
            get
            {
                return this._ConsumerLoan9Years;
            }
            set
            {
                if ((this._ConsumerLoan9Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan9Years = value;
                    this.SendPropertyChanged("ConsumerLoan9Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan9Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 61)]
        public decimal ConsumerLoan9Rate
        {
            get
            {
                return this._ConsumerLoan9Rate;
            }
            set
            {
                if ((this._ConsumerLoan9Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan9Rate = value;
                    this.SendPropertyChanged("ConsumerLoan9Rate");
                }
            }
        }

        /// <summary>
        /// Consumer slot 10 uses orders 62, 63 and 64. Checking the rule: 3·10+32 = 62.
        /// </summary>
        [ColumnAttribute(Storage = "_ConsumerLoan10", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 62)]
        public decimal ConsumerLoan10
        {
            get
            {
                return this._ConsumerLoan10;
            }
            set
            {
                if ((this._ConsumerLoan10 != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan10 = value;
                    this.SendPropertyChanged("ConsumerLoan10");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan10Years", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 63)]
        public byte ConsumerLoan10Years
        {
            get
            {
                return this._ConsumerLoan10Years;
            }
            set
            {
                if ((this._ConsumerLoan10Years != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan10Years = value;
                    this.SendPropertyChanged("ConsumerLoan10Years");
                }
            }
        }

        [ColumnAttribute(Storage = "_ConsumerLoan10Rate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 64)]
        public decimal ConsumerLoan10Rate
        {
            get
            {
                return this._ConsumerLoan10Rate;
            }
            set
            {
                if ((this._ConsumerLoan10Rate != value))
                {
                    this.SendPropertyChanging();
                    this._ConsumerLoan10Rate = value;
                    this.SendPropertyChanged("ConsumerLoan10Rate");
                }
            }
        }

        /// <summary>
        /// The credit card group follows straight after the consumer loans, at orders 65, 66 and
        /// 67.
        /// </summary>
        [ColumnAttribute(Storage = "_CreditCardLoan", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 65)]
        public decimal CreditCardLoan
        {
            get
            {
                return this._CreditCardLoan;
            }
            set
            {
                if ((this._CreditCardLoan != value))
                {
                    this.SendPropertyChanging();
                    this._CreditCardLoan = value;
                    this.SendPropertyChanged("CreditCardLoan");
                }
            }
        }

        [ColumnAttribute(Storage = "_CreditCardLoanYears", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 66)]
        public byte CreditCardLoanYears
        {
            get
            {
                return this._CreditCardLoanYears;
            }
            set
            {
                if ((this._CreditCardLoanYears != value))
                {
                    this.SendPropertyChanging();
                    this._CreditCardLoanYears = value;
                    this.SendPropertyChanged("CreditCardLoanYears");
                }
            }
        }

        [ColumnAttribute(Storage = "_CreditCardLoanRate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 67)]
        public decimal CreditCardLoanRate
        {
            get
            {
                return this._CreditCardLoanRate;
            }
            set
            {
                if ((this._CreditCardLoanRate != value))
                {
                    this.SendPropertyChanging();
                    this._CreditCardLoanRate = value;
                    this.SendPropertyChanged("CreditCardLoanRate");
                }
            }
        }

        /// <summary>
        /// The other loan group uses orders 68, 69 and 70.
        /// </summary>
        [ColumnAttribute(Storage = "_OtherLoan", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 68)]
        public decimal OtherLoan
        {
            get
            {
                return this._OtherLoan;
            }
            set
            {
                if ((this._OtherLoan != value))
                {
                    this.SendPropertyChanging();
                    this._OtherLoan = value;
                    this.SendPropertyChanged("OtherLoan");
                }
            }
        }

        [ColumnAttribute(Storage = "_OtherLoanYears", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 69)]
        public byte OtherLoanYears
        {
            get
            {
                return this._OtherLoanYears;
            }
            set
            {
                if ((this._OtherLoanYears != value))
                {
                    this.SendPropertyChanging();
                    this._OtherLoanYears = value;
                    this.SendPropertyChanged("OtherLoanYears");
                }
            }
        }

        [ColumnAttribute(Storage = "_OtherLoanRate", DbType = "Decimal(18,8) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 70)]
        public decimal OtherLoanRate
        {
            get
            {
                return this._OtherLoanRate;
            }
            set
            {
                if ((this._OtherLoanRate != value))
                {
                    this.SendPropertyChanging();
                    this._OtherLoanRate = value;
                    this.SendPropertyChanged("OtherLoanRate");
                }
            }
        }

        /// <summary>
        /// The other debt amount is still NOT NULL like every other amount, at order 71. Only its
        /// rate, two members later, may be null.
        /// </summary>
        [ColumnAttribute(Storage = "_OtherDebt", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 71)]
        public decimal OtherDebt
        {
            get
            {
                return this._OtherDebt;
            }
            set
            {
                if ((this._OtherDebt != value))
                {
                    this.SendPropertyChanging();
                    this._OtherDebt = value;
                    this.SendPropertyChanged("OtherDebt");
                }
            }
        }

        /// <summary>
        /// The other debt years value uses order 72. It is a NOT NULL TinyInt, as every term column
        /// is.
        /// </summary>
        [ColumnAttribute(Storage = "_OtherDebtYears", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 72)]
        public byte OtherDebtYears
        {
            get
            {
                return this._OtherDebtYears;
            }
            set
            {
                if ((this._OtherDebtYears != value))
                {
                    this.SendPropertyChanging();
                    this._OtherDebtYears = value;
                    this.SendPropertyChanged("OtherDebtYears");
                }
            }
        }

        /// <summary>
        /// The only column mapped without NOT NULL, paired with a Nullable&lt;decimal&gt; property.
        /// Null here is a storable state distinct from a zero rate. Its order, 73, is the last of
        /// the 73 data members.
        /// </summary>
        [ColumnAttribute(Storage = "_OtherDebtRate", DbType = "Decimal(18,8)", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 73)]
        public System.Nullable<decimal> OtherDebtRate
        {
            get
            {
                return this._OtherDebtRate;
            }
            set
            {
                // Both value and presence are compared, because GetValueOrDefault alone maps null
                // to 0. Going from null to 0 gives values 0 and 0 but HasValue false versus true,
                // so events fire. Going from 5 to 5, or from null to null, fires nothing.
                if ((this._OtherDebtRate.GetValueOrDefault() != value.GetValueOrDefault()) || !this._OtherDebtRate.HasValue.Equals(value.HasValue))
                {
                    this.SendPropertyChanging();
                    // A null assignment is stored as is, and LINQ to SQL writes it as NULL into
                    // the nullable column.
                    this._OtherDebtRate = value;
                    this.SendPropertyChanged("OtherDebtRate");
                }
            }
        }

        /// <summary>
        /// Raised before a field changes, always with the shared empty-name arguments from
        /// emptyChangingEventArgs.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised after a field changes, carrying the property name as a literal string. Renaming a
        /// property without updating its literal would report a stale name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual and protected, so a derived entity can intercept every pre-change notification
        /// in one place instead of in each of the 73 setters.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local before the null test means an unsubscribe on another
            // thread, between the test and the call, cannot cause a null invocation.
            PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
            if ((propertyChanging != null))
            {
                // The handler receives this instance as the sender, and it receives the same
                // static arguments object on every call.
                propertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Called with the literal name from each setter. Unlike the changing path, it allocates
        /// fresh event arguments on every call.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            // Uses the same local-copy pattern as SendPropertyChanging, for the same reason.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The shared setup point for both construction paths. Field defaults added here also apply
        /// to deserialized objects, which a constructor body alone would not give. With an empty
        /// body, every field keeps its CLR default.
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// OnDeserializing makes the serializer call this method before it fills in data members.
        /// DataContractSerializer does not run the constructor, so this is the only way Initialize
        /// runs for deserialized objects. EditorBrowsable Never hides it from code completion.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [OnDeserializing]
        public void OnDeserializing(StreamingContext context)
        {
            // Runs before member values arrive, so anything Initialize sets is overwritten by
            // serialized values present in the payload. Values absent from the payload keep what
            // Initialize assigned.
            this.Initialize();
        }
    }
}
