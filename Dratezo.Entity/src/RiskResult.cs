/*
 * Defines a row type for the dbo.RiskResult table that LINQ to SQL can load, track and save, and
 * that DataContractSerializer can serialize with a fixed member order. Each column lives in a
 * private field, and each public property maps to one column. Each setter ignores a write of the
 * current value. Otherwise it raises PropertyChanging, stores the value, then raises
 * PropertyChanged with the property name. The constructor and the deserialization callback both
 * run the same Initialize hook, so setup placed there applies to objects from either path.
 */
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using System;
namespace Dratezo.Entity
{
    /// <summary>
    /// The Table mapping ties the class to dbo.RiskResult, and DataContract limits serialization to
    /// the members marked DataMember; unmarked fields such as the events are not serialized.
    /// </summary>
    [Table(Name = "dbo.RiskResult")]
    [DataContract]
    public class RiskResult : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The Storage names in the Column attributes point at these fields, so LINQ to SQL reads
        /// and writes them directly when materializing rows and skips the setters and their
        /// notifications; renaming a field requires updating its Storage string.
        /// </summary>
        private int _ResultId;
        private System.Guid _ClientId;
        private byte _Version;
        /// <summary>
        /// Every decimal column is declared Decimal(18,2), so the database keeps only two
        /// fractional digits of whatever is stored here.
        /// </summary>
        private decimal _MaxLostRate;
        /// <summary>
        /// The short fields match SmallInt columns, and the byte field above matches TinyInt, so
        /// their ranges already fit the database types.
        /// </summary>
        private short _RiskCapacity;
        private short _RiskAttitude;
        /// <summary>
        /// The four _Default and four _Customer fields form two parallel sets of the same four
        /// categories, each stored as its own NOT NULL column.
        /// </summary>
        private decimal _Stock_Default;
        private decimal _Bond_Default;
        private decimal _Cash_Default;
        private decimal _Other_Default;
        private decimal _Stock_Customer;
        private decimal _Bond_Customer;
        private decimal _Cash_Customer;
        private decimal _Other_Customer;
        /// <summary>
        /// A default DateTime is 0001-01-01, which is earlier than SmallDateTime can hold; the
        /// column is database-generated, so this value is not the one that ends up stored.
        /// </summary>
        private System.DateTime _CreateDate = default(System.DateTime);
        /// <summary>
        /// One shared instance with an empty property name is reused for every changing
        /// notification, which avoids an allocation per write; receivers learn that the object is
        /// about to change but not which member.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// LINQ to SQL change tracking listens to PropertyChanging so it can capture original
        /// values before the first modification; PropertyChanged carries the actual member name for
        /// bindings and other listeners.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A DataContractSerializer does not run this constructor, which is why OnDeserializing
        /// also calls Initialize.
        /// </summary>
        public RiskResult()
        {
            this.Initialize();
        }
        /// <summary>
        /// ResultId is the primary key and an identity column: the database assigns it,
        /// AutoSync.OnInsert copies the new value back into this field after an insert, and
        /// UpdateCheck.Never keeps it out of optimistic concurrency comparisons.
        /// </summary>
        [Column(Storage = "_ResultId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 1)]
        public int ResultId
        {
            get
            {
                return this._ResultId;
            }
            set
            {
                // For example, setting ResultId to 5 when it is already 5 raises no events, while
                // changing it from 0 to 5 raises PropertyChanging, then
                // PropertyChanged("ResultId").
                if ((this._ResultId != value))
                {
                    // The changing event must fire before the field is written so that tracking
                    // code can still see the old value.
                    this.SendPropertyChanging();
                    this._ResultId = value;
                    this.SendPropertyChanged("ResultId");
                }
            }
        }
        /// <summary>
        /// UpdateCheck.Never on this and every other column means no column's original value is
        /// compared when an update is sent, so concurrent edits are not detected.
        /// </summary>
        [Column(Storage = "_ClientId", DbType = "UniqueIdentifier NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 2)]
        public System.Guid ClientId
        {
            get
            {
                return this._ClientId;
            }
            set
            {
                if ((this._ClientId != value))
                {
                    this.SendPropertyChanging();
                    this._ClientId = value;
                    this.SendPropertyChanged("ClientId");
                }
            }
        }
        [Column(Storage = "_Version", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 3)]
        public byte Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                if ((this._Version != value))
                {
                    this.SendPropertyChanging();
                    this._Version = value;
                    this.SendPropertyChanged("Version");
                }
            }
        }
        [Column(Storage = "_MaxLostRate", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 4)]
        public decimal MaxLostRate
        {
            get
            {
                return this._MaxLostRate;
            }
            set
            {
                if ((this._MaxLostRate != value))
                {
                    this.SendPropertyChanging();
                    this._MaxLostRate = value;
                    this.SendPropertyChanged("MaxLostRate");
                }
            }
        }
        [Column(Storage = "_RiskCapacity", DbType = "SmallInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 5)]
        public short RiskCapacity
        {
            get
            {
                return this._RiskCapacity;
            }
            set
            {
                if ((this._RiskCapacity != value))
                {
                    this.SendPropertyChanging();
                    this._RiskCapacity = value;
                    this.SendPropertyChanged("RiskCapacity");
                }
            }
        }
        [Column(Storage = "_RiskAttitude", DbType = "SmallInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 6)]
        public short RiskAttitude
        {
            get
            {
                return this._RiskAttitude;
            }
            set
            {
                if ((this._RiskAttitude != value))
                {
                    this.SendPropertyChanging();
                    this._RiskAttitude = value;
                    this.SendPropertyChanged("RiskAttitude");
                }
            }
        }
        [Column(Storage = "_Stock_Default", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 7)]
        public decimal Stock_Default
        {
            get
            {
                return this._Stock_Default;
            }
            set
            {
                if ((this._Stock_Default != value))
                {
                    this.SendPropertyChanging();
                    this._Stock_Default = value;
                    this.SendPropertyChanged("Stock_Default");
                }
            }
        }
        [Column(Storage = "_Bond_Default", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 8)]
        public decimal Bond_Default
        {
            get
            {
                return this._Bond_Default;
            }
            set
            {
                if ((this._Bond_Default != value))
                {
                    this.SendPropertyChanging();
                    this._Bond_Default = value;
                    this.SendPropertyChanged("Bond_Default");
                }
            }
        }
        [Column(Storage = "_Cash_Default", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 9)]
        public decimal Cash_Default
        {
            get
            {
                return this._Cash_Default;
            }
            set
            {
                if ((this._Cash_Default != value))
                {
                    this.SendPropertyChanging();
                    this._Cash_Default = value;
                    this.SendPropertyChanged("Cash_Default");
                }
            }
        }
        [Column(Storage = "_Other_Default", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 10)]
        public decimal Other_Default
        {
            get
            {
                return this._Other_Default;
            }
            set
            {
                if ((this._Other_Default != value))
                {
                    this.SendPropertyChanging();
                    this._Other_Default = value;
                    this.SendPropertyChanged("Other_Default");
                }
            }
        }
        [Column(Storage = "_Stock_Customer", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 11)]
        public decimal Stock_Customer
        {
            get
            {
                return this._Stock_Customer;
            }
            set
            {
                if ((this._Stock_Customer != value))
                {
                    this.SendPropertyChanging();
                    this._Stock_Customer = value;
                    this.SendPropertyChanged("Stock_Customer");
                }
            }
        }
        [Column(Storage = "_Bond_Customer", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 12)]
        public decimal Bond_Customer
        {
            get
            {
                return this._Bond_Customer;
            }
            set
            {
                if ((this._Bond_Customer != value))
                {
                    this.SendPropertyChanging();
                    this._Bond_Customer = value;
                    this.SendPropertyChanged("Bond_Customer");
                }
            }
        }
        [Column(Storage = "_Cash_Customer", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 13)]
        public decimal Cash_Customer
        {
            get
            {
                return this._Cash_Customer;
            }
            set
            {
                if ((this._Cash_Customer != value))
                {
                    this.SendPropertyChanging();
                    this._Cash_Customer = value;
                    this.SendPropertyChanged("Cash_Customer");
                }
            }
        }
        [Column(Storage = "_Other_Customer", DbType = "Decimal(18,2) NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 14)]
        public decimal Other_Customer
        {
            get
            {
                return this._Other_Customer;
            }
            set
            {
                if ((this._Other_Customer != value))
                {
                    this.SendPropertyChanging();
                    this._Other_Customer = value;
                    this.SendPropertyChanged("Other_Customer");
                }
            }
        }
        /// <summary>
        /// IsDbGenerated means the database supplies CreateDate on insert, so a value set here
        /// before saving is not what ends up in the row.
        /// </summary>
        [Column(Storage = "_CreateDate", DbType = "SmallDateTime NOT NULL", IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 15)]
        public System.DateTime CreateDate
        {
            get
            {
                return this._CreateDate;
            }
            set
            {
                if ((this._CreateDate != value))
                {
                    this.SendPropertyChanging();
                    this._CreateDate = value;
                    this.SendPropertyChanged("CreateDate");
                }
            }
        }
        /// <summary>
        /// Being virtual, this lets a subclass change or suppress notifications; every setter calls
        /// it before writing its field.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // Handlers are invoked only when at least one subscriber exists, and they always
                // receive the shared empty-name arguments rather than the property being changed.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        /// <summary>
        /// Called by each setter after the field is updated; the name passed must match the
        /// property name exactly for bindings to pick up the change.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // A new PropertyChangedEventArgs is created on each change because, unlike the
                // changing event, it carries the specific member name.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Shared setup hook for both construction paths; whatever is added here runs once per new
        /// or deserialized instance.
        /// </summary>
        private void Initialize()
        {
        }
        /// <summary>
        /// The OnDeserializing attribute makes the serializer call this before member values are
        /// filled in, and EditorBrowsable.Never hides it from IntelliSense because it is meant only
        /// for the serializer.
        /// </summary>
        [OnDeserializing()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
    }
}
