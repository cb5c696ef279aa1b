/*
 * Links one domain to one domain group by holding the two ids, and resolves them to full entities
 * on demand through the injected domain and domain-group services. The Domain and DomainGroup
 * properties call GetById on every read and return null while their id is unset, so nothing is
 * cached between reads. Validation requires both ids and ignores Id. IsValid runs Validate with a
 * SimpleEntityModelErrorFactory, and IsNew stays true until Id is assigned.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Domains.Associations;

/// <summary>
/// Permet de rattacher un domaine à un groupe de domaines. Ce principalement utilisé lorsque on souhaite afficher des datas markeplace pour plusieurs domaines
/// </summary>

[DebuggerDisplay(@"DomainInDomainGroup Id={Id}")]
public class DomainInDomainGroup : IIdentifiable, IValidatable
{
    #region >> Data members

    /// <summary>
    /// Used only by the DomainGroup property, which turns DomainGroupId into an entity at read
    /// time.
    /// </summary>
    private readonly IDomainGroupService _domainGroupService;
    /// <summary>
    /// Used only by the Domain property, which looks up DomainId afresh on each access.
    /// </summary>
    private readonly IDomainService _domainService;

    #region >> Properties

    /// <summary>
    /// L'identifiant interne CalreVik de l'association dans la base de données
    /// </summary>
    public long? Id { get; set; }

    /// <summary>
    /// L'identifiant interne CalreVik du domaine dans la base de données
    /// </summary>
    public long? DomainId { get; set; }

    /// <summary>
    /// L'identifiant interne CalreVik du groupe de domaines dans la base de données
    /// </summary>
    public long? DomainGroupId { get; set; }
    #endregion >> Properties

    #region >> Complementary properties

    /// <summary>
    /// Renvoi le domaine associé
    /// </summary>
    public Domain? Domain => DomainId.HasValue ? _domainService.GetById(DomainId.Value) : null;

    /// <summary>
    /// Renvoi le groupe de domaine associé
    /// </summary>
    public DomainGroup? DomainGroup => DomainGroupId.HasValue ? _domainGroupService.GetById(DomainGroupId.Value) : null;
    #endregion >> Complementary properties

    #endregion

    #region >> Constructors

    /// <summary>
    /// Constructeur
    /// </summary>
    public DomainInDomainGroup(IDomainGroupService domainGroupService, IDomainService domainService)
    {
        // Both services are stored as given. The ids stay null until set, so the navigation
        // properties return null without calling either service.
        _domainGroupService = domainGroupService;
        _domainService = domainService;
    }

    #endregion

    #region >> Identification Implementation 

    /// <summary>
    /// Renvoi vrai si l'objet est neuf et n'a jamais été sauvegardé
    /// </summary>
    /// <remarks>
    /// N'est pas exactement le contraire de <see cref="IDatabaseStoredEntity.ObjectState"/> == PersistableObjectsEnum.New,
    /// car un objet créé depuis la base de données a un <see cref="IDatabaseStoredEntity.ObjectState"/> 
    /// de <see cref="PersistableObjectsEnum.New"/>, mais il n'est pas neuf car peut déjà avoir un PK
    /// permettant de l'identifier
    /// </remarks>
    public bool IsNew => Id == null;

    /// <summary>
    /// Identifie l'entitée de manière compréhensible par un humain (typiquement, email ou autre informations spécifiques),
    /// EN ANGLAIS et sans redondance du nom de l'entité, 
    /// par exemple "1000200" (sans préposition ni "Entity", ni "Stocké en BD"
    /// </summary>
    public string PrintableIdentifier => $"DomainInDomainGroup:{NullableTools.SafeToString(Id)}";

    #endregion >> Identification Implementation 

    #region >> IValidatable implementation

    /// <summary>
    /// Effectue la validation de l'entité courante
    /// et renvoie les erreurs de validation
    /// </summary>
    /// <param name="modelAnomalyFactory">Factory a utiliser pour retourner les anomalies</param>
    /// <returns>Liste des erreurs detectées lors de la validation</returns>
    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        // Validate is an iterator, so this check and the errors below run only when the result is
        // first enumerated, not when Validate is called.
        if (modelAnomalyFactory == null)
        {
            throw new NullReferenceException(nameof(modelAnomalyFactory));
        }
        // The two id checks are independent: an entity with neither id yields two RequiredField
        // errors, DomainId first and then DomainGroupId.
        if (DomainId == null)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredField, nameof(DomainId));
        }
        if (DomainGroupId == null)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredField, nameof(DomainGroupId));
        }
    }
    /// <summary>
    /// Indique si l'entité est valide
    /// </summary>
    public bool IsValid()
    {
        // A new factory is built on every call. Any stops at the first error, so a missing
        // DomainId alone settles the result.
        IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
        return !this.Validate(factory).Any();
    }
    #endregion >> IValidatable implementation
}
