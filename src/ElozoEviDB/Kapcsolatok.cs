/*
 * Entity Framework ObjectContext entity classes of the previous year's model, each keyed by an
 * integer id. The assembly attributes register the model's relationships: each SZAMFEJT may point
 * to at most one JOGVISZONY, one KTGHELY and one Levonas, and each of those may have many
 * SZAMFEJT. Every key setter reports the change before and after storing the value, so the object
 * state manager can track the key.
 */
using System;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

// Az előző évi modell kapcsolatai, amelyeken a SZAMFEJT navigál.
[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_JOGVISZONY", "JOGVISZONY", RelationshipMultiplicity.ZeroOrOne, typeof(Ber.ElozoEviDB.JOGVISZONY), "SZAMFEJT", RelationshipMultiplicity.Many, typeof(Ber.ElozoEviDB.SZAMFEJT))]
[assembly: EdmRelationshipAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_KTGHELY", "KTGHELY", RelationshipMultiplicity.ZeroOrOne, typeof(Ber.ElozoEviDB.KTGHELY), "SZAMFEJT", RelationshipMultiplicity.Many, typeof(Ber.ElozoEviDB.SZAMFEJT))]
[assembly: EdmRelationshipAttribute("DBForintBerElozoEvModel", "FK_SZAMFEJT_LEVONAS", "Levonas", RelationshipMultiplicity.ZeroOrOne, typeof(Ber.ElozoEviDB.Levonas), "SZAMFEJT", RelationshipMultiplicity.Many, typeof(Ber.ElozoEviDB.SZAMFEJT))]

namespace Ber.ElozoEviDB {

    public partial class SZAMFEJT {
        /// <summary>
        /// Az előző évi számfejtés kulcsa.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int SZAMFAZON {
            get {
                return _SZAMFAZON;
            }
            set {
                // Changing must be reported before the field is written and Changed after it; the
                // pair lets change tracking record both the old and the new value.
                ReportPropertyChanging("SZAMFAZON");
                // For a non-nullable int, SetValidValue returns the value unchanged.
                _SZAMFAZON = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SZAMFAZON");
            }
        }
        /// <summary>
        /// Backing field; writing it directly bypasses the change notifications.
        /// </summary>
        private int _SZAMFAZON;
    }

    /// <summary>
    /// Az előző év jogviszonya.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DBForintBerElozoEvModel", Name="JOGVISZONY")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class JOGVISZONY : EntityObject {
        /// <summary>
        /// JOGAZON is the entity key, so instances with the same value in one context are treated
        /// as the same relation.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int JOGAZON {
            get {
                return _JOGAZON;
            }
            set {
                ReportPropertyChanging("JOGAZON");
                _JOGAZON = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("JOGAZON");
            }
        }
        private int _JOGAZON;
    }

    /// <summary>
    /// Az előző év költséghelye.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DBForintBerElozoEvModel", Name="KTGHELY")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class KTGHELY : EntityObject {
        /// <summary>
        /// KTGAZON is the entity key of the cost centre that FK_SZAMFEJT_KTGHELY refers to.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int KTGAZON {
            get {
                return _KTGAZON;
            }
            set {
                ReportPropertyChanging("KTGAZON");
                _KTGAZON = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("KTGAZON");
            }
        }
        private int _KTGAZON;
    }

    /// <summary>
    /// Az előző év levonása.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DBForintBerElozoEvModel", Name="Levonas")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Levonas : EntityObject {
        /// <summary>
        /// LEVAZON is the entity key of the deduction that FK_SZAMFEJT_LEVONAS refers to.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int LEVAZON {
            get {
                return _LEVAZON;
            }
            set {
                ReportPropertyChanging("LEVAZON");
                _LEVAZON = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LEVAZON");
            }
        }
        private int _LEVAZON;
    }
}
