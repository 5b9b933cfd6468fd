namespace Ber.ElozoEviDB
{
	public partial class SZAMFEJT : global::System.Data.Objects.DataClasses.EntityObject
	{
			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<global::System.DateTime> MunkaeroPiacra3GyerKedvDatumtol
			{
				get
				{
					return _MunkaeroPiacra3GyerKedvDatumtol;
				}
				set
				{
					this.ReportPropertyChanging("MunkaeroPiacra3GyerKedvDatumtol");
					_MunkaeroPiacra3GyerKedvDatumtol = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("MunkaeroPiacra3GyerKedvDatumtol");
				}
			}
			private global::System.Nullable<global::System.DateTime> _MunkaeroPiacra3GyerKedvDatumtol;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<global::System.DateTime> MunkaeroPiacra3GyerKedvDatumig
			{
				get
				{
					return _MunkaeroPiacra3GyerKedvDatumig;
				}
				set
				{
					this.ReportPropertyChanging("MunkaeroPiacra3GyerKedvDatumig");
					_MunkaeroPiacra3GyerKedvDatumig = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("MunkaeroPiacra3GyerKedvDatumig");
				}
			}
			private global::System.Nullable<global::System.DateTime> _MunkaeroPiacra3GyerKedvDatumig;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> VedettKoruKedvOsszeg
			{
				get
				{
					return _VedettKoruKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("VedettKoruKedvOsszeg");
					_VedettKoruKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("VedettKoruKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _VedettKoruKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> MunkaeroPiacraKedvOsszeg
			{
				get
				{
					return _MunkaeroPiacraKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("MunkaeroPiacraKedvOsszeg");
					_MunkaeroPiacraKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("MunkaeroPiacraKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _MunkaeroPiacraKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> MunkaeroPiacra3GyerKedvOsszeg
			{
				get
				{
					return _MunkaeroPiacra3GyerKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("MunkaeroPiacra3GyerKedvOsszeg");
					_MunkaeroPiacra3GyerKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("MunkaeroPiacra3GyerKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _MunkaeroPiacra3GyerKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAKutatokUtaniKedvOsszeg
			{
				get
				{
					return _KIVAKutatokUtaniKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAKutatokUtaniKedvOsszeg");
					_KIVAKutatokUtaniKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAKutatokUtaniKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAKutatokUtaniKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAKutatasFejlTevKedvOsszeg
			{
				get
				{
					return _KIVAKutatasFejlTevKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAKutatasFejlTevKedvOsszeg");
					_KIVAKutatasFejlTevKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAKutatasFejlTevKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAKutatasFejlTevKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAMegvaltozottMunkakepessegKedvOsszeg
			{
				get
				{
					return _KIVAMegvaltozottMunkakepessegKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMegvaltozottMunkakepessegKedvOsszeg");
					_KIVAMegvaltozottMunkakepessegKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMegvaltozottMunkakepessegKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAMegvaltozottMunkakepessegKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVADoktorjeloltUtaniKedvOsszeg
			{
				get
				{
					return _KIVADoktorjeloltUtaniKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVADoktorjeloltUtaniKedvOsszeg");
					_KIVADoktorjeloltUtaniKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVADoktorjeloltUtaniKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVADoktorjeloltUtaniKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVASzakkepzNemIgenyloMunkKedvOsszeg
			{
				get
				{
					return _KIVASzakkepzNemIgenyloMunkKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVASzakkepzNemIgenyloMunkKedvOsszeg");
					_KIVASzakkepzNemIgenyloMunkKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVASzakkepzNemIgenyloMunkKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVASzakkepzNemIgenyloMunkKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAMunkaeroPiacraKedv1Osszeg
			{
				get
				{
					return _KIVAMunkaeroPiacraKedv1Osszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaeroPiacraKedv1Osszeg");
					_KIVAMunkaeroPiacraKedv1Osszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaeroPiacraKedv1Osszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAMunkaeroPiacraKedv1Osszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAMunkaeroPiacraKedv2Osszeg
			{
				get
				{
					return _KIVAMunkaeroPiacraKedv2Osszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaeroPiacraKedv2Osszeg");
					_KIVAMunkaeroPiacraKedv2Osszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaeroPiacraKedv2Osszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAMunkaeroPiacraKedv2Osszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAMunkaeroPiacra3Gyer1KedvOsszeg
			{
				get
				{
					return _KIVAMunkaeroPiacra3Gyer1KedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaeroPiacra3Gyer1KedvOsszeg");
					_KIVAMunkaeroPiacra3Gyer1KedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaeroPiacra3Gyer1KedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAMunkaeroPiacra3Gyer1KedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAMunkaeroPiacra3Gyer2KedvOsszeg
			{
				get
				{
					return _KIVAMunkaeroPiacra3Gyer2KedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaeroPiacra3Gyer2KedvOsszeg");
					_KIVAMunkaeroPiacra3Gyer2KedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaeroPiacra3Gyer2KedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAMunkaeroPiacra3Gyer2KedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal KIVAMunkaltatoBerenKivuliOsszeg
			{
				get
				{
					return _KIVAMunkaltatoBerenKivuliOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaltatoBerenKivuliOsszeg");
					_KIVAMunkaltatoBerenKivuliOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaltatoBerenKivuliOsszeg");
				}
			}
			private decimal _KIVAMunkaltatoBerenKivuliOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal KIVAMunkaltatoNEMBerenKivuliOsszeg
			{
				get
				{
					return _KIVAMunkaltatoNEMBerenKivuliOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAMunkaltatoNEMBerenKivuliOsszeg");
					_KIVAMunkaltatoNEMBerenKivuliOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAMunkaltatoNEMBerenKivuliOsszeg");
				}
			}
			private decimal _KIVAMunkaltatoNEMBerenKivuliOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAAlatt25PalyakezdoKedvOsszeg
			{
				get
				{
					return _KIVAAlatt25PalyakezdoKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAAlatt25PalyakezdoKedvOsszeg");
					_KIVAAlatt25PalyakezdoKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAAlatt25PalyakezdoKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAAlatt25PalyakezdoKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAGyedetKoveto1Ev2EvKedvOsszeg
			{
				get
				{
					return _KIVAGyedetKoveto1Ev2EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAGyedetKoveto1Ev2EvKedvOsszeg");
					_KIVAGyedetKoveto1Ev2EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAGyedetKoveto1Ev2EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAGyedetKoveto1Ev2EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAGyedetKoveto3EvKedvOsszeg
			{
				get
				{
					return _KIVAGyedetKoveto3EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAGyedetKoveto3EvKedvOsszeg");
					_KIVAGyedetKoveto3EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAGyedetKoveto3EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAGyedetKoveto3EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAGyedetKoveto3GY3EvKedvOsszeg
			{
				get
				{
					return _KIVAGyedetKoveto3GY3EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAGyedetKoveto3GY3EvKedvOsszeg");
					_KIVAGyedetKoveto3GY3EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAGyedetKoveto3GY3EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAGyedetKoveto3GY3EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVAGyedetKoveto3GY2EvKedvOsszeg
			{
				get
				{
					return _KIVAGyedetKoveto3GY2EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVAGyedetKoveto3GY2EvKedvOsszeg");
					_KIVAGyedetKoveto3GY2EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVAGyedetKoveto3GY2EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVAGyedetKoveto3GY2EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVATartosAllaskereso1Ev2EvKedvOsszeg
			{
				get
				{
					return _KIVATartosAllaskereso1Ev2EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVATartosAllaskereso1Ev2EvKedvOsszeg");
					_KIVATartosAllaskereso1Ev2EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVATartosAllaskereso1Ev2EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVATartosAllaskereso1Ev2EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KIVATartosAllaskereso3EvKedvOsszeg
			{
				get
				{
					return _KIVATartosAllaskereso3EvKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KIVATartosAllaskereso3EvKedvOsszeg");
					_KIVATartosAllaskereso3EvKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KIVATartosAllaskereso3EvKedvOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KIVATartosAllaskereso3EvKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> MgOstJarulekfizNemKotelezett
			{
				get
				{
					return _MgOstJarulekfizNemKotelezett;
				}
				set
				{
					this.ReportPropertyChanging("MgOstJarulekfizNemKotelezett");
					_MgOstJarulekfizNemKotelezett = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("MgOstJarulekfizNemKotelezett");
				}
			}
			private global::System.Nullable<bool> _MgOstJarulekfizNemKotelezett;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> FEOR9esKedvezmeny
			{
				get
				{
					return _FEOR9esKedvezmeny;
				}
				set
				{
					this.ReportPropertyChanging("FEOR9esKedvezmeny");
					_FEOR9esKedvezmeny = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("FEOR9esKedvezmeny");
				}
			}
			private global::System.Nullable<bool> _FEOR9esKedvezmeny;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> TbjszerintNemBiztositott
			{
				get
				{
					return _TbjszerintNemBiztositott;
				}
				set
				{
					this.ReportPropertyChanging("TbjszerintNemBiztositott");
					_TbjszerintNemBiztositott = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("TbjszerintNemBiztositott");
				}
			}
			private global::System.Nullable<bool> _TbjszerintNemBiztositott;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> JarAnya4GyermekKedvezmeny
			{
				get
				{
					return _JarAnya4GyermekKedvezmeny;
				}
				set
				{
					this.ReportPropertyChanging("JarAnya4GyermekKedvezmeny");
					_JarAnya4GyermekKedvezmeny = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("JarAnya4GyermekKedvezmeny");
				}
			}
			private global::System.Nullable<bool> _JarAnya4GyermekKedvezmeny;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<global::System.DateTime> Anya4GyermekKedvKezdete
			{
				get
				{
					return _Anya4GyermekKedvKezdete;
				}
				set
				{
					this.ReportPropertyChanging("Anya4GyermekKedvKezdete");
					_Anya4GyermekKedvKezdete = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Anya4GyermekKedvKezdete");
				}
			}
			private global::System.Nullable<global::System.DateTime> _Anya4GyermekKedvKezdete;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<global::System.DateTime> Anya4GyermekKedvVege
			{
				get
				{
					return _Anya4GyermekKedvVege;
				}
				set
				{
					this.ReportPropertyChanging("Anya4GyermekKedvVege");
					_Anya4GyermekKedvVege = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Anya4GyermekKedvVege");
				}
			}
			private global::System.Nullable<global::System.DateTime> _Anya4GyermekKedvVege;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal Anya4GyermekSZJAKedvOsszeg
			{
				get
				{
					return _Anya4GyermekSZJAKedvOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("Anya4GyermekSZJAKedvOsszeg");
					_Anya4GyermekSZJAKedvOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Anya4GyermekSZJAKedvOsszeg");
				}
			}
			private decimal _Anya4GyermekSZJAKedvOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal NemRendszereJovedelemDijaAnyak4GyerErv
			{
				get
				{
					return _NemRendszereJovedelemDijaAnyak4GyerErv;
				}
				set
				{
					this.ReportPropertyChanging("NemRendszereJovedelemDijaAnyak4GyerErv");
					_NemRendszereJovedelemDijaAnyak4GyerErv = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("NemRendszereJovedelemDijaAnyak4GyerErv");
				}
			}
			private decimal _NemRendszereJovedelemDijaAnyak4GyerErv;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal EgyebJuttatasokDijaAnyak4GyerErv
			{
				get
				{
					return _EgyebJuttatasokDijaAnyak4GyerErv;
				}
				set
				{
					this.ReportPropertyChanging("EgyebJuttatasokDijaAnyak4GyerErv");
					_EgyebJuttatasokDijaAnyak4GyerErv = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("EgyebJuttatasokDijaAnyak4GyerErv");
				}
			}
			private decimal _EgyebJuttatasokDijaAnyak4GyerErv;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal Anya4GyermekSZJAKedvAtalanyOsszeg
			{
				get
				{
					return _Anya4GyermekSZJAKedvAtalanyOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("Anya4GyermekSZJAKedvAtalanyOsszeg");
					_Anya4GyermekSZJAKedvAtalanyOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Anya4GyermekSZJAKedvAtalanyOsszeg");
				}
			}
			private decimal _Anya4GyermekSZJAKedvAtalanyOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> EgyebOsztalekElolegAdojaTargyevi
			{
				get
				{
					return _EgyebOsztalekElolegAdojaTargyevi;
				}
				set
				{
					this.ReportPropertyChanging("EgyebOsztalekElolegAdojaTargyevi");
					_EgyebOsztalekElolegAdojaTargyevi = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("EgyebOsztalekElolegAdojaTargyevi");
				}
			}
			private global::System.Nullable<decimal> _EgyebOsztalekElolegAdojaTargyevi;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> EgyebOsztalekElolegAlapjaTargyevi
			{
				get
				{
					return _EgyebOsztalekElolegAlapjaTargyevi;
				}
				set
				{
					this.ReportPropertyChanging("EgyebOsztalekElolegAlapjaTargyevi");
					_EgyebOsztalekElolegAlapjaTargyevi = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("EgyebOsztalekElolegAlapjaTargyevi");
				}
			}
			private global::System.Nullable<decimal> _EgyebOsztalekElolegAlapjaTargyevi;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> SzakkepzesiSzerzodes
			{
				get
				{
					return _SzakkepzesiSzerzodes;
				}
				set
				{
					this.ReportPropertyChanging("SzakkepzesiSzerzodes");
					_SzakkepzesiSzerzodes = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SzakkepzesiSzerzodes");
				}
			}
			private global::System.Nullable<bool> _SzakkepzesiSzerzodes;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public decimal SzakkepzesiSzerzodesAdomentesOsszegSZJA
			{
				get
				{
					return _SzakkepzesiSzerzodesAdomentesOsszegSZJA;
				}
				set
				{
					this.ReportPropertyChanging("SzakkepzesiSzerzodesAdomentesOsszegSZJA");
					_SzakkepzesiSzerzodesAdomentesOsszegSZJA = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SzakkepzesiSzerzodesAdomentesOsszegSZJA");
				}
			}
			private decimal _SzakkepzesiSzerzodesAdomentesOsszegSZJA;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> KoronaTaxis
			{
				get
				{
					return _KoronaTaxis;
				}
				set
				{
					this.ReportPropertyChanging("KoronaTaxis");
					_KoronaTaxis = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaTaxis");
				}
			}
			private global::System.Nullable<bool> _KoronaTaxis;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> KoronaTurisztika
			{
				get
				{
					return _KoronaTurisztika;
				}
				set
				{
					this.ReportPropertyChanging("KoronaTurisztika");
					_KoronaTurisztika = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaTurisztika");
				}
			}
			private global::System.Nullable<bool> _KoronaTurisztika;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KATATaxisOsszeg
			{
				get
				{
					return _KATATaxisOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KATATaxisOsszeg");
					_KATATaxisOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KATATaxisOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KATATaxisOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> KoronaTurisztikaErvenyesit
			{
				get
				{
					return _KoronaTurisztikaErvenyesit;
				}
				set
				{
					this.ReportPropertyChanging("KoronaTurisztikaErvenyesit");
					_KoronaTurisztikaErvenyesit = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaTurisztikaErvenyesit");
				}
			}
			private global::System.Nullable<bool> _KoronaTurisztikaErvenyesit;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KoronaTurisztikaKIVAAlap
			{
				get
				{
					return _KoronaTurisztikaKIVAAlap;
				}
				set
				{
					this.ReportPropertyChanging("KoronaTurisztikaKIVAAlap");
					_KoronaTurisztikaKIVAAlap = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaTurisztikaKIVAAlap");
				}
			}
			private global::System.Nullable<decimal> _KoronaTurisztikaKIVAAlap;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> KoronaKIVAErvenyesit
			{
				get
				{
					return _KoronaKIVAErvenyesit;
				}
				set
				{
					this.ReportPropertyChanging("KoronaKIVAErvenyesit");
					_KoronaKIVAErvenyesit = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaKIVAErvenyesit");
				}
			}
			private global::System.Nullable<bool> _KoronaKIVAErvenyesit;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KoronaKIVAMunkaltatoBerenKivuliOsszeg
			{
				get
				{
					return _KoronaKIVAMunkaltatoBerenKivuliOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KoronaKIVAMunkaltatoBerenKivuliOsszeg");
					_KoronaKIVAMunkaltatoBerenKivuliOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaKIVAMunkaltatoBerenKivuliOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KoronaKIVAMunkaltatoBerenKivuliOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<decimal> KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg
			{
				get
				{
					return _KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg;
				}
				set
				{
					this.ReportPropertyChanging("KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg");
					_KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg");
				}
			}
			private global::System.Nullable<decimal> _KoronaKIVAMunkaltatoNEMBerenKivuliOsszeg;

			[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
			[global::System.Runtime.Serialization.DataMemberAttribute()]
			public global::System.Nullable<bool> KoronaTurisztikaEgyebErvenyesit
			{
				get
				{
					return _KoronaTurisztikaEgyebErvenyesit;
				}
				set
				{
					this.ReportPropertyChanging("KoronaTurisztikaEgyebErvenyesit");
					_KoronaTurisztikaEgyebErvenyesit = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("KoronaTurisztikaEgyebErvenyesit");
				}
			}
			private global::System.Nullable<bool> _KoronaTurisztikaEgyebErvenyesit;

	}
}
