/*
 * Represents one SZAMFEJT entity of the DBForintBerElozoEvModel conceptual model as an Entity
 * Framework EntityObject, so an ObjectContext can materialize, track and save it. Each scalar
 * property keeps its value in a private field, and its setter runs a fixed sequence: a partial
 * Changing hook, ReportPropertyChanging, the field write through StructuralObject.SetValidValue,
 * ReportPropertyChanged, then a partial Changed hook. Properties the model marks nullable are
 * typed Nullable<T>; the rest are plain decimal or bool and can never hold null. Three navigation
 * properties reach JOGVISZONY, KTGHELY and Levonas through the entity's RelationshipManager. Each
 * is paired with a Reference property that exposes the underlying EntityReference for loading and
 * serialization.
 */
namespace Ber.ElozoEviDB {
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [EdmEntityTypeAttribute(NamespaceName="DBForintBerElozoEvModel", Name="SZAMFEJT")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class SZAMFEJT : EntityObject {
        /// <summary>
        /// Not part of the entity key and optional in the model, so the type is
        /// Nullable&lt;decimal&gt;. A new instance holds null here, and null rather than 0 is what
        /// an added entity saves if nothing assigns it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSzochjMunkaltatoBerenKivuliOsszeg {
            // Reading returns the backing field as it stands; no query, lazy load or
            // change-tracker call happens on the getter path.
            get {
                return _KoronaSzochjMunkaltatoBerenKivuliOsszeg;
            }
            set {
                // Runs before anything is reported or written, with the raw incoming value. If
                // this partial method has a body, it can reject the assignment by throwing, which
                // leaves both the field and the tracker untouched; with no body, the call is
                // removed entirely.
                OnKoronaSzochjMunkaltatoBerenKivuliOsszegChanging(value);
                // Must come before the field write, so an attached entity's state entry is told
                // the member will change while the old value is still in place. The name string
                // must equal the model's property name exactly, or the report is rejected; the
                // call also raises PropertyChanging.
                ReportPropertyChanging("KoronaSzochjMunkaltatoBerenKivuliOsszeg");
                // For a nullable decimal, SetValidValue returns its argument unchanged, so null,
                // 0m and negative amounts are all stored as given; assigning 1234.56m stores
                // 1234.56m, with no rounding here.
                _KoronaSzochjMunkaltatoBerenKivuliOsszeg = StructuralObject.SetValidValue(value);
                // Completes the pair opened by ReportPropertyChanging: an attached Unchanged
                // entity becomes Modified, and this column is flagged for the next SaveChanges,
                // then PropertyChanged is raised for bindings. On a detached entity, only the
                // event has any effect.
                ReportPropertyChanged("KoronaSzochjMunkaltatoBerenKivuliOsszeg");
                // Runs last, after the new value has been stored and reported, so a body here
                // reading the property sees the assigned value.
                OnKoronaSzochjMunkaltatoBerenKivuliOsszegChanged();
            }
        }
        /// <summary>
        /// Sole storage for the property. Writing this field directly instead of through the setter
        /// skips all change reporting, so SaveChanges would not notice the new value on an attached
        /// entity.
        /// </summary>
        private Nullable<decimal> _KoronaSzochjMunkaltatoBerenKivuliOsszeg;
        /// <summary>
        /// Partial method declarations are implicitly private and return void; the Changing hook
        /// sees the value before SetValidValue handles it, and the Changed hook takes no arguments.
        /// </summary>
        partial void OnKoronaSzochjMunkaltatoBerenKivuliOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaSzochjMunkaltatoBerenKivuliOsszegChanged();
        
        /// <summary>
        /// Kept independently of KoronaSzochjMunkaltatoBerenKivuliOsszeg: this setter neither reads
        /// nor adjusts that property, so any relation between the two must be maintained by
        /// callers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg {
            get {
                return _KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg;
            }
            // No equality check guards the sequence, so assigning 10m over an existing 10m still
            // runs both hooks and raises both change events.
            set {
                OnKoronaSzochjMunkaltatoNEMBerenKivuliOsszegChanging(value);
                ReportPropertyChanging("KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg");
                _KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg");
                OnKoronaSzochjMunkaltatoNEMBerenKivuliOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaSzochjMunkaltatoNEMBerenKivuliOsszeg;
        partial void OnKoronaSzochjMunkaltatoNEMBerenKivuliOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaSzochjMunkaltatoNEMBerenKivuliOsszegChanged();
        
        /// <summary>
        /// Another optional amount. Code summing several of these nullable properties must handle
        /// null, since in C# 100m + null yields null rather than 100m.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSzocHoOsszeg {
            get {
                return _KoronaSzocHoOsszeg;
            }
            set {
                OnKoronaSzocHoOsszegChanging(value);
                ReportPropertyChanging("KoronaSzocHoOsszeg");
                _KoronaSzocHoOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSzocHoOsszeg");
                OnKoronaSzocHoOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaSzocHoOsszeg;
        partial void OnKoronaSzocHoOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaSzocHoOsszegChanged();
        
        /// <summary>
        /// Stored exactly as given, whether larger than KoronaSzocHoOsszeg or negative; the setter
        /// makes no comparison against any other property.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSzocHoKedvezmeny {
            get {
                return _KoronaSzocHoKedvezmeny;
            }
            set {
                OnKoronaSzocHoKedvezmenyChanging(value);
                ReportPropertyChanging("KoronaSzocHoKedvezmeny");
                _KoronaSzocHoKedvezmeny = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSzocHoKedvezmeny");
                OnKoronaSzocHoKedvezmenyChanged();
            }
        }
        private Nullable<decimal> _KoronaSzocHoKedvezmeny;
        partial void OnKoronaSzocHoKedvezmenyChanging(Nullable<decimal> value);
        partial void OnKoronaSzocHoKedvezmenyChanged();
        
        /// <summary>
        /// The Changing and Changed calls repeat the property name as a string. A rename must
        /// change the property, both strings and the conceptual model together, because tracked
        /// entities match the reported name at run time.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaKIVAAdoOsszeg {
            get {
                return _KoronaKIVAAdoOsszeg;
            }
            set {
                OnKoronaKIVAAdoOsszegChanging(value);
                ReportPropertyChanging("KoronaKIVAAdoOsszeg");
                _KoronaKIVAAdoOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaKIVAAdoOsszeg");
                OnKoronaKIVAAdoOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaKIVAAdoOsszeg;
        partial void OnKoronaKIVAAdoOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaKIVAAdoOsszegChanged();
        
        /// <summary>
        /// Like the other Korona amounts, the field starts as null on construction, so a freshly
        /// added entity saves NULL for this column unless a value is assigned first.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSzakkepzesiJarulekOsszeg {
            get {
                return _KoronaSzakkepzesiJarulekOsszeg;
            }
            set {
                OnKoronaSzakkepzesiJarulekOsszegChanging(value);
                ReportPropertyChanging("KoronaSzakkepzesiJarulekOsszeg");
                _KoronaSzakkepzesiJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSzakkepzesiJarulekOsszeg");
                OnKoronaSzakkepzesiJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaSzakkepzesiJarulekOsszeg;
        partial void OnKoronaSzakkepzesiJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaSzakkepzesiJarulekOsszegChanged();
        
        /// <summary>
        /// Decimal keeps the exact value assigned, so 0.1m + 0.2m is held as 0.3m; nothing in this
        /// setter rounds to any unit.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaMunkaeroPiaciJarulekOsszeg {
            get {
                return _KoronaMunkaeroPiaciJarulekOsszeg;
            }
            set {
                OnKoronaMunkaeroPiaciJarulekOsszegChanging(value);
                ReportPropertyChanging("KoronaMunkaeroPiaciJarulekOsszeg");
                _KoronaMunkaeroPiaciJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaMunkaeroPiaciJarulekOsszeg");
                OnKoronaMunkaeroPiaciJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaMunkaeroPiaciJarulekOsszeg;
        partial void OnKoronaMunkaeroPiaciJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaMunkaeroPiaciJarulekOsszegChanged();
        
        /// <summary>
        /// [Serializable] lets binary serialization copy the private backing field directly.
        /// DataMember on the property makes DataContractSerializer go through the getter and
        /// setter, so deserializing runs the setter sequence on a detached instance.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaTermEgeszsegBiztJarulekOsszeg {
            get {
                return _KoronaTermEgeszsegBiztJarulekOsszeg;
            }
            set {
                OnKoronaTermEgeszsegBiztJarulekOsszegChanging(value);
                ReportPropertyChanging("KoronaTermEgeszsegBiztJarulekOsszeg");
                _KoronaTermEgeszsegBiztJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaTermEgeszsegBiztJarulekOsszeg");
                OnKoronaTermEgeszsegBiztJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaTermEgeszsegBiztJarulekOsszeg;
        partial void OnKoronaTermEgeszsegBiztJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaTermEgeszsegBiztJarulekOsszegChanged();
        
        /// <summary>
        /// The setter order guarantees that a PropertyChanging handler still sees the old value and
        /// a PropertyChanged handler sees the new one; moving the field write would break that.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaPenzbeliEgeszsegBiztJarulekOsszeg {
            get {
                return _KoronaPenzbeliEgeszsegBiztJarulekOsszeg;
            }
            set {
                OnKoronaPenzbeliEgeszsegBiztJarulekOsszegChanging(value);
                ReportPropertyChanging("KoronaPenzbeliEgeszsegBiztJarulekOsszeg");
                _KoronaPenzbeliEgeszsegBiztJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaPenzbeliEgeszsegBiztJarulekOsszeg");
                OnKoronaPenzbeliEgeszsegBiztJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaPenzbeliEgeszsegBiztJarulekOsszeg;
        partial void OnKoronaPenzbeliEgeszsegBiztJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaPenzbeliEgeszsegBiztJarulekOsszegChanged();
        
        /// <summary>
        /// Reading .Value on this property throws InvalidOperationException when it is null,
        /// whereas GetValueOrDefault() returns 0m for a missing amount.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaNyugdijjJarulekOsszeg {
            get {
                return _KoronaNyugdijjJarulekOsszeg;
            }
            set {
                OnKoronaNyugdijjJarulekOsszegChanging(value);
                ReportPropertyChanging("KoronaNyugdijjJarulekOsszeg");
                _KoronaNyugdijjJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaNyugdijjJarulekOsszeg");
                OnKoronaNyugdijjJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaNyugdijjJarulekOsszeg;
        partial void OnKoronaNyugdijjJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaNyugdijjJarulekOsszegChanged();
        
        /// <summary>
        /// This is one of three KoronaCsaladiKedv amounts held side by side. Each is an independent
        /// nullable column, and none is derived from the others in these setters.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaCsaladiKedvTermbenijarOsszeg {
            get {
                return _KoronaCsaladiKedvTermbenijarOsszeg;
            }
            set {
                OnKoronaCsaladiKedvTermbenijarOsszegChanging(value);
                ReportPropertyChanging("KoronaCsaladiKedvTermbenijarOsszeg");
                _KoronaCsaladiKedvTermbenijarOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaCsaladiKedvTermbenijarOsszeg");
                OnKoronaCsaladiKedvTermbenijarOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaCsaladiKedvTermbenijarOsszeg;
        partial void OnKoronaCsaladiKedvTermbenijarOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaCsaladiKedvTermbenijarOsszegChanged();
        
        /// <summary>
        /// A body given to this Changing hook receives null as well as numbers, so it must check
        /// HasValue before reading value.Value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaCsaladiKedvPenzbenijarOsszeg {
            get {
                return _KoronaCsaladiKedvPenzbenijarOsszeg;
            }
            set {
                OnKoronaCsaladiKedvPenzbenijarOsszegChanging(value);
                ReportPropertyChanging("KoronaCsaladiKedvPenzbenijarOsszeg");
                _KoronaCsaladiKedvPenzbenijarOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaCsaladiKedvPenzbenijarOsszeg");
                OnKoronaCsaladiKedvPenzbenijarOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaCsaladiKedvPenzbenijarOsszeg;
        partial void OnKoronaCsaladiKedvPenzbenijarOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaCsaladiKedvPenzbenijarOsszegChanged();
        
        /// <summary>
        /// A scalar filled when the entity is materialized, unlike the navigation properties at the
        /// end of the class, so reading it never triggers a load.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaCsaladiKedvNyugdijjarOsszeg {
            get {
                return _KoronaCsaladiKedvNyugdijjarOsszeg;
            }
            set {
                OnKoronaCsaladiKedvNyugdijjarOsszegChanging(value);
                ReportPropertyChanging("KoronaCsaladiKedvNyugdijjarOsszeg");
                _KoronaCsaladiKedvNyugdijjarOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaCsaladiKedvNyugdijjarOsszeg");
                OnKoronaCsaladiKedvNyugdijjarOsszegChanged();
            }
        }
        private Nullable<decimal> _KoronaCsaladiKedvNyugdijjarOsszeg;
        partial void OnKoronaCsaladiKedvNyugdijjarOsszegChanging(Nullable<decimal> value);
        partial void OnKoronaCsaladiKedvNyugdijjarOsszegChanged();
        
        /// <summary>
        /// Optional amount with its own field, separate from KoronaNyugdijjJarulekOsszeg; assigning
        /// one leaves the other untouched.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaNugdijJarulekOsszegFelszDij {
            get {
                return _KoronaNugdijJarulekOsszegFelszDij;
            }
            set {
                OnKoronaNugdijJarulekOsszegFelszDijChanging(value);
                ReportPropertyChanging("KoronaNugdijJarulekOsszegFelszDij");
                _KoronaNugdijJarulekOsszegFelszDij = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaNugdijJarulekOsszegFelszDij");
                OnKoronaNugdijJarulekOsszegFelszDijChanged();
            }
        }
        private Nullable<decimal> _KoronaNugdijJarulekOsszegFelszDij;
        partial void OnKoronaNugdijJarulekOsszegFelszDijChanging(Nullable<decimal> value);
        partial void OnKoronaNugdijJarulekOsszegFelszDijChanged();
        
        /// <summary>
        /// A three-state flag: null, true or false. The plain test if (x.KoronaSZEPkartyaKedv) does
        /// not compile; x.KoronaSZEPkartyaKedv == true treats null as false, while != false treats
        /// null as true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> KoronaSZEPkartyaKedv {
            get {
                return _KoronaSZEPkartyaKedv;
            }
            set {
                OnKoronaSZEPkartyaKedvChanging(value);
                ReportPropertyChanging("KoronaSZEPkartyaKedv");
                _KoronaSZEPkartyaKedv = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSZEPkartyaKedv");
                OnKoronaSZEPkartyaKedvChanged();
            }
        }
        private Nullable<bool> _KoronaSZEPkartyaKedv;
        partial void OnKoronaSZEPkartyaKedvChanging(Nullable<bool> value);
        partial void OnKoronaSZEPkartyaKedvChanged();
        
        /// <summary>
        /// Nothing in these setters ties this amount to the KoronaSZEPkartyaKedv flag, so a true
        /// flag with a null amount, or the reverse, can be stored and saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KoronaSZEPKartyaSzochhoBerenKivuli {
            get {
                return _KoronaSZEPKartyaSzochhoBerenKivuli;
            }
            set {
                OnKoronaSZEPKartyaSzochhoBerenKivuliChanging(value);
                ReportPropertyChanging("KoronaSZEPKartyaSzochhoBerenKivuli");
                _KoronaSZEPKartyaSzochhoBerenKivuli = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaSZEPKartyaSzochhoBerenKivuli");
                OnKoronaSZEPKartyaSzochhoBerenKivuliChanged();
            }
        }
        private Nullable<decimal> _KoronaSZEPKartyaSzochhoBerenKivuli;
        partial void OnKoronaSZEPKartyaSzochhoBerenKivuliChanging(Nullable<decimal> value);
        partial void OnKoronaSZEPKartyaSzochhoBerenKivuliChanged();
        
        /// <summary>
        /// Null and false are distinct stored values here. A new instance holds null, and only an
        /// explicit assignment of false persists false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> KoronaRepuloErvenyesit {
            get {
                return _KoronaRepuloErvenyesit;
            }
            set {
                OnKoronaRepuloErvenyesitChanging(value);
                ReportPropertyChanging("KoronaRepuloErvenyesit");
                _KoronaRepuloErvenyesit = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaRepuloErvenyesit");
                OnKoronaRepuloErvenyesitChanged();
            }
        }
        private Nullable<bool> _KoronaRepuloErvenyesit;
        partial void OnKoronaRepuloErvenyesitChanging(Nullable<bool> value);
        partial void OnKoronaRepuloErvenyesitChanged();
        
        /// <summary>
        /// The first required scalar: IsNullable=false makes it a plain decimal that can never be
        /// null. A new instance holds 0m, and an added entity saved without an assignment writes 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TbJarulekAlap {
            get {
                return _TbJarulekAlap;
            }
            set {
                OnTbJarulekAlapChanging(value);
                ReportPropertyChanging("TbJarulekAlap");
                // For a non-nullable decimal, SetValidValue is likewise a pass-through. A caller
                // holding a decimal? must convert first, as in x.TbJarulekAlap = amount ?? 0m,
                // because there is no implicit conversion from decimal?.
                _TbJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TbJarulekAlap");
                OnTbJarulekAlapChanged();
            }
        }
        private decimal _TbJarulekAlap;
        partial void OnTbJarulekAlapChanging(decimal value);
        partial void OnTbJarulekAlapChanged();
        
        /// <summary>
        /// Held separately from TbJarulekAlap: the setter does not compute either one from the
        /// other, so changing one leaves the other at its previous value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TbJarulekOsszeg {
            get {
                return _TbJarulekOsszeg;
            }
            set {
                OnTbJarulekOsszegChanging(value);
                ReportPropertyChanging("TbJarulekOsszeg");
                _TbJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TbJarulekOsszeg");
                OnTbJarulekOsszegChanged();
            }
        }
        private decimal _TbJarulekOsszeg;
        partial void OnTbJarulekOsszegChanging(decimal value);
        partial void OnTbJarulekOsszegChanged();
        
        /// <summary>
        /// Required decimal with a default of 0m; negative values pass through the setter
        /// unchanged.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NemRendszeresJovedelemDijaTbJarKoteles {
            get {
                return _NemRendszeresJovedelemDijaTbJarKoteles;
            }
            set {
                OnNemRendszeresJovedelemDijaTbJarKotelesChanging(value);
                ReportPropertyChanging("NemRendszeresJovedelemDijaTbJarKoteles");
                _NemRendszeresJovedelemDijaTbJarKoteles = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NemRendszeresJovedelemDijaTbJarKoteles");
                OnNemRendszeresJovedelemDijaTbJarKotelesChanged();
            }
        }
        private decimal _NemRendszeresJovedelemDijaTbJarKoteles;
        partial void OnNemRendszeresJovedelemDijaTbJarKotelesChanging(decimal value);
        partial void OnNemRendszeresJovedelemDijaTbJarKotelesChanged();
        
        /// <summary>
        /// Separate from NemRendszeresJovedelemDijaTbJarKoteles, with its own field and change
        /// report, so an UPDATE from SaveChanges includes only the columns whose setters were
        /// called.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NemRendszeresJovedelemDijaTbJarKotelesJutalom {
            get {
                return _NemRendszeresJovedelemDijaTbJarKotelesJutalom;
            }
            set {
                OnNemRendszeresJovedelemDijaTbJarKotelesJutalomChanging(value);
                ReportPropertyChanging("NemRendszeresJovedelemDijaTbJarKotelesJutalom");
                _NemRendszeresJovedelemDijaTbJarKotelesJutalom = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NemRendszeresJovedelemDijaTbJarKotelesJutalom");
                OnNemRendszeresJovedelemDijaTbJarKotelesJutalomChanged();
            }
        }
        private decimal _NemRendszeresJovedelemDijaTbJarKotelesJutalom;
        partial void OnNemRendszeresJovedelemDijaTbJarKotelesJutalomChanging(decimal value);
        partial void OnNemRendszeresJovedelemDijaTbJarKotelesJutalomChanged();
        
        /// <summary>
        /// Required decimal; it and CsaladiKedvTbJarulekOsszeg below both start at 0m on
        /// construction and are assigned separately.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CsaladiKedvTbJarulekAlap {
            get {
                return _CsaladiKedvTbJarulekAlap;
            }
            set {
                OnCsaladiKedvTbJarulekAlapChanging(value);
                ReportPropertyChanging("CsaladiKedvTbJarulekAlap");
                _CsaladiKedvTbJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CsaladiKedvTbJarulekAlap");
                OnCsaladiKedvTbJarulekAlapChanged();
            }
        }
        private decimal _CsaladiKedvTbJarulekAlap;
        partial void OnCsaladiKedvTbJarulekAlapChanging(decimal value);
        partial void OnCsaladiKedvTbJarulekAlapChanged();
        
        /// <summary>
        /// PropertyChanged handlers receive the same string passed here, so bindings keyed on
        /// CsaladiKedvTbJarulekOsszeg refresh only while the string and the property name agree.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CsaladiKedvTbJarulekOsszeg {
            get {
                return _CsaladiKedvTbJarulekOsszeg;
            }
            set {
                OnCsaladiKedvTbJarulekOsszegChanging(value);
                ReportPropertyChanging("CsaladiKedvTbJarulekOsszeg");
                _CsaladiKedvTbJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CsaladiKedvTbJarulekOsszeg");
                OnCsaladiKedvTbJarulekOsszegChanged();
            }
        }
        private decimal _CsaladiKedvTbJarulekOsszeg;
        partial void OnCsaladiKedvTbJarulekOsszegChanging(decimal value);
        partial void OnCsaladiKedvTbJarulekOsszegChanged();
        
        /// <summary>
        /// Required decimal, unlike the nullable KoronaNugdijJarulekOsszegFelszDij above. It cannot
        /// represent a missing value, so 0m is the only way to store an empty amount.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TbJarulekAlapFelszDij {
            get {
                return _TbJarulekAlapFelszDij;
            }
            set {
                OnTbJarulekAlapFelszDijChanging(value);
                ReportPropertyChanging("TbJarulekAlapFelszDij");
                _TbJarulekAlapFelszDij = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TbJarulekAlapFelszDij");
                OnTbJarulekAlapFelszDijChanged();
            }
        }
        private decimal _TbJarulekAlapFelszDij;
        partial void OnTbJarulekAlapFelszDijChanging(decimal value);
        partial void OnTbJarulekAlapFelszDijChanged();
        
        /// <summary>
        /// Same required pattern as TbJarulekAlapFelszDij, stored in its own field and reported
        /// under its own name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TbJarulekOsszegFelszDij {
            get {
                return _TbJarulekOsszegFelszDij;
            }
            set {
                OnTbJarulekOsszegFelszDijChanging(value);
                ReportPropertyChanging("TbJarulekOsszegFelszDij");
                _TbJarulekOsszegFelszDij = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TbJarulekOsszegFelszDij");
                OnTbJarulekOsszegFelszDijChanged();
            }
        }
        private decimal _TbJarulekOsszegFelszDij;
        partial void OnTbJarulekOsszegFelszDijChanging(decimal value);
        partial void OnTbJarulekOsszegFelszDijChanged();
        
        /// <summary>
        /// Required decimal, so callers can use it in arithmetic without null handling;
        /// TbJarulekOsszeg + EKHOTbJarulekMaganszemelyOsszeg is a plain decimal.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EKHOTbJarulekMaganszemelyOsszeg {
            get {
                return _EKHOTbJarulekMaganszemelyOsszeg;
            }
            set {
                OnEKHOTbJarulekMaganszemelyOsszegChanging(value);
                ReportPropertyChanging("EKHOTbJarulekMaganszemelyOsszeg");
                _EKHOTbJarulekMaganszemelyOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EKHOTbJarulekMaganszemelyOsszeg");
                OnEKHOTbJarulekMaganszemelyOsszegChanged();
            }
        }
        private decimal _EKHOTbJarulekMaganszemelyOsszeg;
        partial void OnEKHOTbJarulekMaganszemelyOsszegChanging(decimal value);
        partial void OnEKHOTbJarulekMaganszemelyOsszegChanged();
        
        /// <summary>
        /// Required here, while INTCegetTerheloTbJarulekAlap further down is nullable. Copying that
        /// one into this property needs .Value or ??, and .Value throws InvalidOperationException
        /// when the source is null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CegetTerheloTbJarulekAlap {
            get {
                return _CegetTerheloTbJarulekAlap;
            }
            set {
                OnCegetTerheloTbJarulekAlapChanging(value);
                ReportPropertyChanging("CegetTerheloTbJarulekAlap");
                _CegetTerheloTbJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CegetTerheloTbJarulekAlap");
                OnCegetTerheloTbJarulekAlapChanged();
            }
        }
        private decimal _CegetTerheloTbJarulekAlap;
        partial void OnCegetTerheloTbJarulekAlapChanging(decimal value);
        partial void OnCegetTerheloTbJarulekAlapChanged();
        
        /// <summary>
        /// The setter places no sign restriction: assigning -250m stores -250m, and 0m is the
        /// initial value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TbjMinJarAlapMiattNegativKifizetendo {
            get {
                return _TbjMinJarAlapMiattNegativKifizetendo;
            }
            set {
                OnTbjMinJarAlapMiattNegativKifizetendoChanging(value);
                ReportPropertyChanging("TbjMinJarAlapMiattNegativKifizetendo");
                _TbjMinJarAlapMiattNegativKifizetendo = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TbjMinJarAlapMiattNegativKifizetendo");
                OnTbjMinJarAlapMiattNegativKifizetendoChanged();
            }
        }
        private decimal _TbjMinJarAlapMiattNegativKifizetendo;
        partial void OnTbjMinJarAlapMiattNegativKifizetendoChanging(decimal value);
        partial void OnTbjMinJarAlapMiattNegativKifizetendoChanged();
        
        /// <summary>
        /// Required decimal, stored as assigned; the setter enforces no minimum or maximum.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SzocHoAdoAlapMinJarNelkul {
            get {
                return _SzocHoAdoAlapMinJarNelkul;
            }
            set {
                OnSzocHoAdoAlapMinJarNelkulChanging(value);
                ReportPropertyChanging("SzocHoAdoAlapMinJarNelkul");
                _SzocHoAdoAlapMinJarNelkul = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SzocHoAdoAlapMinJarNelkul");
                OnSzocHoAdoAlapMinJarNelkulChanged();
            }
        }
        private decimal _SzocHoAdoAlapMinJarNelkul;
        partial void OnSzocHoAdoAlapMinJarNelkulChanging(decimal value);
        partial void OnSzocHoAdoAlapMinJarNelkulChanged();
        
        /// <summary>
        /// Plain bool, so false is both the initial value and what a new entity saves when nothing
        /// sets it. Unlike the nullable Korona flags, it has no unknown state.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool RegiTbjSzerint {
            get {
                return _RegiTbjSzerint;
            }
            set {
                OnRegiTbjSzerintChanging(value);
                ReportPropertyChanging("RegiTbjSzerint");
                _RegiTbjSzerint = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RegiTbjSzerint");
                OnRegiTbjSzerintChanged();
            }
        }
        private bool _RegiTbjSzerint;
        partial void OnRegiTbjSzerintChanging(bool value);
        partial void OnRegiTbjSzerintChanged();
        
        /// <summary>
        /// On a detached instance this setter only raises PropertyChanging and PropertyChanged. The
        /// stored value is sent as part of the Added entity once it is added to a context and
        /// saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CegetTerheloTbJarulekOsszeg {
            get {
                return _CegetTerheloTbJarulekOsszeg;
            }
            set {
                OnCegetTerheloTbJarulekOsszegChanging(value);
                ReportPropertyChanging("CegetTerheloTbJarulekOsszeg");
                _CegetTerheloTbJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CegetTerheloTbJarulekOsszeg");
                OnCegetTerheloTbJarulekOsszegChanged();
            }
        }
        private decimal _CegetTerheloTbJarulekOsszeg;
        partial void OnCegetTerheloTbJarulekOsszegChanging(decimal value);
        partial void OnCegetTerheloTbJarulekOsszegChanged();
        
        /// <summary>
        /// Nullable decimal, so null and 0m are stored as different values, NULL versus 0 in the
        /// column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KulfoldonDolgozikJarulekAlap {
            get {
                return _KulfoldonDolgozikJarulekAlap;
            }
            set {
                OnKulfoldonDolgozikJarulekAlapChanging(value);
                ReportPropertyChanging("KulfoldonDolgozikJarulekAlap");
                _KulfoldonDolgozikJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KulfoldonDolgozikJarulekAlap");
                OnKulfoldonDolgozikJarulekAlapChanged();
            }
        }
        private Nullable<decimal> _KulfoldonDolgozikJarulekAlap;
        partial void OnKulfoldonDolgozikJarulekAlapChanging(Nullable<decimal> value);
        partial void OnKulfoldonDolgozikJarulekAlapChanged();
        
        /// <summary>
        /// Held separately from KeziKulfoldiIdoszakJarulekAlap below; both are nullable, and
        /// neither setter reads the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KulfoldiIdoszakJarulekAlap {
            get {
                return _KulfoldiIdoszakJarulekAlap;
            }
            set {
                OnKulfoldiIdoszakJarulekAlapChanging(value);
                ReportPropertyChanging("KulfoldiIdoszakJarulekAlap");
                _KulfoldiIdoszakJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KulfoldiIdoszakJarulekAlap");
                OnKulfoldiIdoszakJarulekAlapChanged();
            }
        }
        private Nullable<decimal> _KulfoldiIdoszakJarulekAlap;
        partial void OnKulfoldiIdoszakJarulekAlapChanging(Nullable<decimal> value);
        partial void OnKulfoldiIdoszakJarulekAlapChanged();
        
        /// <summary>
        /// Nullable; reading it before any assignment returns null, not 0m.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KeziKulfoldiIdoszakJarulekAlap {
            get {
                return _KeziKulfoldiIdoszakJarulekAlap;
            }
            set {
                OnKeziKulfoldiIdoszakJarulekAlapChanging(value);
                ReportPropertyChanging("KeziKulfoldiIdoszakJarulekAlap");
                _KeziKulfoldiIdoszakJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KeziKulfoldiIdoszakJarulekAlap");
                OnKeziKulfoldiIdoszakJarulekAlapChanged();
            }
        }
        private Nullable<decimal> _KeziKulfoldiIdoszakJarulekAlap;
        partial void OnKeziKulfoldiIdoszakJarulekAlapChanging(Nullable<decimal> value);
        partial void OnKeziKulfoldiIdoszakJarulekAlapChanged();
        
        /// <summary>
        /// Nullable decimal with its own field; assigning it does not touch
        /// KulfoldonDolgozikJarulekAlap.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> KulfoldonDolgozikEredetiJarulekAlap {
            get {
                return _KulfoldonDolgozikEredetiJarulekAlap;
            }
            set {
                OnKulfoldonDolgozikEredetiJarulekAlapChanging(value);
                ReportPropertyChanging("KulfoldonDolgozikEredetiJarulekAlap");
                _KulfoldonDolgozikEredetiJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KulfoldonDolgozikEredetiJarulekAlap");
                OnKulfoldonDolgozikEredetiJarulekAlapChanged();
            }
        }
        private Nullable<decimal> _KulfoldonDolgozikEredetiJarulekAlap;
        partial void OnKulfoldonDolgozikEredetiJarulekAlapChanging(Nullable<decimal> value);
        partial void OnKulfoldonDolgozikEredetiJarulekAlapChanged();
        
        /// <summary>
        /// Nullable, unlike the required CegetTerheloTbJarulekAlap, so moving a value between the
        /// two needs an explicit decision about null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> INTCegetTerheloTbJarulekAlap {
            get {
                return _INTCegetTerheloTbJarulekAlap;
            }
            set {
                OnINTCegetTerheloTbJarulekAlapChanging(value);
                ReportPropertyChanging("INTCegetTerheloTbJarulekAlap");
                _INTCegetTerheloTbJarulekAlap = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INTCegetTerheloTbJarulekAlap");
                OnINTCegetTerheloTbJarulekAlapChanged();
            }
        }
        private Nullable<decimal> _INTCegetTerheloTbJarulekAlap;
        partial void OnINTCegetTerheloTbJarulekAlapChanging(Nullable<decimal> value);
        partial void OnINTCegetTerheloTbJarulekAlapChanged();
        
        /// <summary>
        /// Nullable; adding it to CegetTerheloTbJarulekOsszeg yields a decimal? that is null
        /// whenever this one is null, as in 500m + null giving null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> INTCegetTerheloTbJarulekOsszeg {
            get {
                return _INTCegetTerheloTbJarulekOsszeg;
            }
            set {
                OnINTCegetTerheloTbJarulekOsszegChanging(value);
                ReportPropertyChanging("INTCegetTerheloTbJarulekOsszeg");
                _INTCegetTerheloTbJarulekOsszeg = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INTCegetTerheloTbJarulekOsszeg");
                OnINTCegetTerheloTbJarulekOsszegChanged();
            }
        }
        private Nullable<decimal> _INTCegetTerheloTbJarulekOsszeg;
        partial void OnINTCegetTerheloTbJarulekOsszegChanging(Nullable<decimal> value);
        partial void OnINTCegetTerheloTbJarulekOsszegChanged();
        
        /// <summary>
        /// The first of three nullable flags. The setters store each independently, so any
        /// combination of null, true and false across them can be saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> KoronaNovErvenyesit {
            get {
                return _KoronaNovErvenyesit;
            }
            set {
                OnKoronaNovErvenyesitChanging(value);
                ReportPropertyChanging("KoronaNovErvenyesit");
                _KoronaNovErvenyesit = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaNovErvenyesit");
                OnKoronaNovErvenyesitChanged();
            }
        }
        private Nullable<bool> _KoronaNovErvenyesit;
        partial void OnKoronaNovErvenyesitChanging(Nullable<bool> value);
        partial void OnKoronaNovErvenyesitChanged();
        
        /// <summary>
        /// Its Changing hook receives the new bool? before storage, while the field still holds the
        /// old one, so a hook body can compare the two states.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> KoronaAlklamazottNovErvenyesit {
            get {
                return _KoronaAlklamazottNovErvenyesit;
            }
            set {
                OnKoronaAlklamazottNovErvenyesitChanging(value);
                ReportPropertyChanging("KoronaAlklamazottNovErvenyesit");
                _KoronaAlklamazottNovErvenyesit = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaAlklamazottNovErvenyesit");
                OnKoronaAlklamazottNovErvenyesitChanged();
            }
        }
        private Nullable<bool> _KoronaAlklamazottNovErvenyesit;
        partial void OnKoronaAlklamazottNovErvenyesitChanging(Nullable<bool> value);
        partial void OnKoronaAlklamazottNovErvenyesitChanged();
        
        /// <summary>
        /// Default is null. A test such as
        /// x.KoronaAlkalmazottNovEgyenilegNemErvenyesit.GetValueOrDefault() treats null the same as
        /// false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> KoronaAlkalmazottNovEgyenilegNemErvenyesit {
            get {
                return _KoronaAlkalmazottNovEgyenilegNemErvenyesit;
            }
            set {
                OnKoronaAlkalmazottNovEgyenilegNemErvenyesitChanging(value);
                ReportPropertyChanging("KoronaAlkalmazottNovEgyenilegNemErvenyesit");
                _KoronaAlkalmazottNovEgyenilegNemErvenyesit = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KoronaAlkalmazottNovEgyenilegNemErvenyesit");
                OnKoronaAlkalmazottNovEgyenilegNemErvenyesitChanged();
            }
        }
        private Nullable<bool> _KoronaAlkalmazottNovEgyenilegNemErvenyesit;
        partial void OnKoronaAlkalmazottNovEgyenilegNemErvenyesitChanging(Nullable<bool> value);
        partial void OnKoronaAlkalmazottNovEgyenilegNemErvenyesitChanged();

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers from walking into the related
        /// entity, whose own navigation properties could lead back here. DataContractSerializer
        /// still includes it, and IsReference on the class lets that serializer handle such cycles.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY")]
        public JOGVISZONY JOGVISZONY {
            get {
                // Looks up the EntityReference by the fully qualified association name and target
                // role, then returns its Value. That is the related JOGVISZONY if loaded, or null
                // when none is related or it has not been loaded and the context does not
                // lazy-load.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JOGVISZONY>("DBForintBerElozoEvModel.FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY").Value;
            }
            // Setting Value links this entity to the given JOGVISZONY, and on an attached entity
            // records the relationship change for SaveChanges; assigning null removes the link.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JOGVISZONY>("DBForintBerElozoEvModel.FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, hidden from property grids by Browsable(false).
        /// Callers use it to check IsLoaded, call Load() for an explicit fetch, or read EntityKey
        /// without loading the related entity.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<JOGVISZONY> JOGVISZONYReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JOGVISZONY>("DBForintBerElozoEvModel.FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY");
            }
            set {
                // Null is ignored rather than clearing anything, so x.JOGVISZONYReference = null
                // leaves the existing reference in place; removing the link means assigning null
                // to JOGVISZONY. A non-null value goes through InitializeRelatedReference, which
                // connects a deserialized reference to this entity's relationship manager.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<JOGVISZONY>("DBForintBerElozoEvModel.FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY", value);
                }
            }
        }

        /// <summary>
        /// Same relationship pattern as JOGVISZONY, over FK_SZAMFEJT_KTGHELY. The association and
        /// role strings must match the model exactly, since a mismatch makes GetRelatedReference
        /// throw.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_KTGHELY", "KTGHELY")]
        public KTGHELY KTGHELY {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KTGHELY>("DBForintBerElozoEvModel.FK_SZAMFEJT_KTGHELY", "KTGHELY").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KTGHELY>("DBForintBerElozoEvModel.FK_SZAMFEJT_KTGHELY", "KTGHELY").Value = value;
            }
        }

        /// <summary>
        /// The reference for KTGHELY. Setting its EntityKey links this entity by key alone, without
        /// loading or attaching a KTGHELY object.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<KTGHELY> KTGHELYReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KTGHELY>("DBForintBerElozoEvModel.FK_SZAMFEJT_KTGHELY", "KTGHELY");
            }
            set {
                // As with JOGVISZONYReference, null is skipped, so only a real EntityReference is
                // handed to the relationship manager.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<KTGHELY>("DBForintBerElozoEvModel.FK_SZAMFEJT_KTGHELY", "KTGHELY", value);
                }
            }
        }

        /// <summary>
        /// The third navigation property, over FK_SZAMFEJT_LEVONAS. Its role name is the mixed-case
        /// Levonas, and every string using it must match the model's role name exactly.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_LEVONAS", "Levonas")]
        public Levonas Levonas {
            get {
                // Each access repeats the lookup through RelationshipManager instead of caching
                // the reference in a field, so the result always reflects the manager's current
                // state.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Levonas>("DBForintBerElozoEvModel.FK_SZAMFEJT_LEVONAS", "Levonas").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Levonas>("DBForintBerElozoEvModel.FK_SZAMFEJT_LEVONAS", "Levonas").Value = value;
            }
        }

        /// <summary>
        /// Carries DataMember so a data-contract round trip keeps the Levonas reference, including
        /// its EntityKey, even when the Levonas entity itself was not loaded.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Levonas> LevonasReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Levonas>("DBForintBerElozoEvModel.FK_SZAMFEJT_LEVONAS", "Levonas");
            }
            set {
                // Because of the null guard, a deserializer that supplies no reference leaves the
                // relationship manager's existing reference in place.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Levonas>("DBForintBerElozoEvModel.FK_SZAMFEJT_LEVONAS", "Levonas", value);
                }
            }
        }
    }
}
