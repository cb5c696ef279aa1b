using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    using System;

    /// <summary>
    /// Représente un objet entity gérant une date de création, modification, suppression 
    /// ainsi que les agents les ayant déclenchés
    /// </summary>
    /// <typeparam name="TEntity">Le type réel de l'entité ciblée</typeparam>
    public abstract class TrackableElement<TEntity> : ITrackableElement, ILogicalDelete, IIdentifiable
    {
        /// <summary>
        /// L'identifiant en base de données
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Indicateur permettant de savoir que l'entité est nouvelle
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Représentation sous forme de string d'une entité
        /// </summary>
        public string PrintableIdentifier => typeof(TEntity).Name + ":" + NullableTools.SafeToString(Id, "null");
        
        /// <summary>
        /// La date de création de l'entité
        /// </summary>
        public DateTime? CreationTime { get; internal set; }

        /// <summary>
        /// L'id de l'agent à l'originie de la création de l'entité
        /// </summary>
        public long? CreationUserId { get; set; }

        /// <summary>
        /// La date de dernière modification de l'entité
        /// </summary>
        public DateTime? UpdateTime { get; internal set; }

        /// <summary>
        /// L'agent à l'origine de la dernière mise à jour de l'entité
        /// </summary>
        public long? UpdateUserId { get; set; }

        /// <summary>
        /// Flag that allow repository to mark to update update time, user on the save
        /// </summary>
        public virtual bool FillUpdateProperties { get; set; } = false;
        
        /// <summary>
        /// La date de suppression logique de l'entité
        /// </summary>
        public DateTime? DeleteTime { get; internal set; }

        /// <summary>
        /// L'agent à l'origine de la supression logique de l'entité
        /// </summary>
        public long? DeleteUserId { get; internal set; }

        /// <summary>
        /// Indicateur permettant de savoir qu'à la prochaine sauvegarde l'entité devra être supprimée 
        /// ou si elle l'a déjà été
        /// </summary>
        public bool DeleteAtNextSave { get; internal set; } = false;

        /// <summary>
        /// Flag indicating that this entity is marked as deleted
        /// </summary>
        public bool IsDeleted => this.DeleteTime != null;

        /// <summary>
        /// Flag indicating that this entity can be undeleted if it was marked as deleted
        /// </summary>
        public bool CanBeRecovered => (this.DeleteTime != null && this.DeletionId != null);

        /// <summary>
        /// The unique id of deletion treatment, can be used to recover an entity that have been 
        /// removed in cascade by another agent
        /// </summary>
        public long? DeletionId { get; internal set; }

        /// <summary>
        /// Marks an entity for deletion
        /// </summary>
        /// <param name="deleteUserId">Id of User that ask for deletion</param>
        /// <param name="deletionId">Unique id of deletion trigger. Will be expected to cancel deletion. Should be null if deletion was triggerd manually without cascade</param>
        public virtual void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Repeated marks before a save are ignored, so the first caller's user, time and
            // deletion id are kept.
            if (this.DeleteAtNextSave)
                return;

            // An entity already deleted must be undeleted before it can be marked again.
            if (this.IsDeleted)
                throw new InvalidOperationException($"{typeof(TEntity).Name} with Id {this.Id} : unable to delete an entity already deleted");

            // Without an Id there is no stored row to delete logically.
            if (this.IsNew)
                throw new InvalidOperationException(typeof(TEntity).Name + " : unable to delete an entity with PK = null");

            // Time is in UTC. A null deletionId means a manual, non-cascaded delete, and
            // CanBeRecovered then stays false.
            this.DeleteTime = DateTime.UtcNow;
            this.DeleteUserId = deleteUserId;
            this.DeletionId = deletionId;
            this.DeleteAtNextSave = true;
        }

        /// <summary>
        /// Sets creation, update and delete properties. Should only be called by repository before savechanges
        /// </summary>
        /// <param name="userId">Id of user updating the entity</param>
        public virtual void ManageTrackingProperties(long? userId)
        {
            // A new entity gets only the creation fields; its update fields stay null on its first
            // save.
            if (this.IsNew)
            {
                this.CreationUserId = userId;
                this.CreationTime = DateTime.UtcNow;
            }
            else if(!this.IsDeleted || !this.DeleteAtNextSave)
            {
                // Also raises the flag that tells the repository to write the update time and
                // user.
                this.FillUpdateProperties = true;
                this.UpdateUserId = userId;
                this.UpdateTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Removes a DeleteTime on an entity
        /// </summary>
        /// <param name="actingUserId"></param>
        public virtual void Undelete(long? actingUserId)
        {
            // Does nothing for a non-deleted entity. DeleteAtNextSave is left as it is, and the
            // undelete is recorded as an update by actingUserId.
            if (this.IsDeleted)
            {
                this.DeleteTime = null;
                this.DeleteUserId = null;
                this.DeletionId = null;
                this.UpdateTime = DateTime.UtcNow;
                this.UpdateUserId = actingUserId;
            }
        }

    }
}
