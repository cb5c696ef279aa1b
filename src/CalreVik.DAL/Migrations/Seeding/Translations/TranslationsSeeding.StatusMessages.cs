/*
 * Seeds the French and English texts for status and notification messages into the translation
 * records, with one method per message group. Every method follows the same three steps. It
 * obtains a group record from a group name, a description and _keyedElementsType, then obtains one
 * item record per message key inside that group, then attaches a French and an English label to
 * each item through _french and _english. Within a method the steps must keep that order, because
 * each item call takes the group record and each label call takes an item record returned just
 * before. No method here uses another method's records, so the methods are independent of one
 * another.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
	public partial class TranslationsSeeding : TranslationSeedingBase
	{
		/// <summary>
		/// Group "Generic.Status" holds "Failure", "Success" and "Warning", which the screens ask by name,
		/// and the other import statuses, asked by ImportStatusEnum's name ("Failed", "FileRejected",
		/// "Aborted", "Incorrect"). They share the same description text, so the key is what tells them apart.
		/// </summary>
		private void GenericStatus()
		{
			// The group name is what ties these seven keys together. Keys such as "updateSuccess"
			// appear in several groups in this file, so a key alone does not pick one text; it has
			// to be paired with its group name.
			TranslationGroupsRecord group = GetOrCreateGroup("Generic.Status", "All common statuses", _keyedElementsType);
			TranslationItemsRecord failedItem = GetOrCreateItem(group, "Failure", "Non specified");
			TranslationItemsRecord succeededItem = GetOrCreateItem(group, "Success", "Non specified");
			TranslationItemsRecord warningItem = GetOrCreateItem(group, "Warning", "Non specified");
			// "Failed" and "Failure" are separate items that both get "Echec" in French and "Fail"
			// in English. Editing the text of one leaves the other unchanged, so both must be
			// edited to keep them matching.
			TranslationItemsRecord failedStatusItem = GetOrCreateItem(group, "Failed", "Non specified");
			TranslationItemsRecord fileRejectedItem = GetOrCreateItem(group, "FileRejected", "Non specified");
			TranslationItemsRecord abortedItem = GetOrCreateItem(group, "Aborted", "Non specified");
			TranslationItemsRecord incorrectItem = GetOrCreateItem(group, "Incorrect", "Non specified");

			// All French labels for this group come first, then all English ones. Each call names
			// its item variable, so the order of the calls does not decide which item a text lands
			// on; only the variable passed does.
			GetOrCreateLabel(failedItem, _french, "Echec");
			GetOrCreateLabel(succeededItem, _french, "Réussi");
			GetOrCreateLabel(warningItem, _french, "Avertissements");
			GetOrCreateLabel(failedStatusItem, _french, "Echec");
			GetOrCreateLabel(fileRejectedItem, _french, "Fichier rejeté");
			GetOrCreateLabel(abortedItem, _french, "Interrompu");
			GetOrCreateLabel(incorrectItem, _french, "Incorrect");
			// The displayed English word for the "Failure" key is "Fail", and for "Success" it is
			// "Succeeded". When tracing a message seen on screen back to its key, search by key
			// rather than by displayed text.
			GetOrCreateLabel(failedItem, _english, "Fail");
			GetOrCreateLabel(succeededItem, _english, "Succeeded");
			GetOrCreateLabel(warningItem, _english, "Warning");
			GetOrCreateLabel(failedStatusItem, _english, "Fail");
			GetOrCreateLabel(fileRejectedItem, _english, "File rejected");
			GetOrCreateLabel(abortedItem, _english, "Aborted");
			GetOrCreateLabel(incorrectItem, _english, "Incorrect");
		}

		/// <summary>
		/// Seeds the "Generic.Notifications" group: 50 message keys, followed by their French and
		/// English labels. For most items the description argument simply repeats the key. Where it
		/// is a full sentence instead, it tells when the message is shown, for example on favorite,
		/// subscription or deletion actions.
		/// </summary>
		private void GenericNotifications()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("Generic.Notifications", "All common notifications", _keyedElementsType);
			// Keys in this group are camelCase, unlike the PascalCase keys of "Generic.Status".
			// Each key is passed exactly as written here.
			TranslationItemsRecord licenceMaxUsersReachedItem = GetOrCreateItem(group, "licenceMaxUsersReached", "licenceMaxUsersReached");
			TranslationItemsRecord noSelectedElementsItem = GetOrCreateItem(group, "noSelectedElements", "noSelectedElements");
			TranslationItemsRecord selectDomainItem = GetOrCreateItem(group, "selectDomain", "selectDomain");
			TranslationItemsRecord selectDomainGroupItem = GetOrCreateItem(group, "selectDomainGroup", "selectDomainGroup");
			TranslationItemsRecord insertSuccessDIDGFromDGItem = GetOrCreateItem(group, "insertSuccessDIDGFromDG", "insertSuccessDIDGFromDG");
			TranslationItemsRecord insertSuccessDIDGFromDomainItem = GetOrCreateItem(group, "insertSuccessDIDGFromDomain", "insertSuccessDIDGFromDomain");
			TranslationItemsRecord insertSuccessRoleUserGroupItem = GetOrCreateItem(group, "insertSuccessRoleUserGroup", "insertSuccessRoleUserGroup");
			TranslationItemsRecord insertErrorRoleUserGroupItem = GetOrCreateItem(group, "insertErrorRoleUserGroup", "insertErrorRoleUserGroup");
			TranslationItemsRecord insertSuccessUIUGItem = GetOrCreateItem(group, "insertSuccessUIUG", "insertSuccessUIUG");
			// The key stored here is "insertSuccessRoleDomainForUser", not the wording of the
			// variable name. Code that asks for this message must use the stored key.
			TranslationItemsRecord insertSuccessRoleDomainAssociationItem = GetOrCreateItem(group, "insertSuccessRoleDomainForUser", "insertSuccessRoleDomainForUser");
			// Stored key is "insertErrorRoleDomainForUser", which also differs from the variable's
			// wording.
			TranslationItemsRecord insertErrorRoleDomainAssociationItem = GetOrCreateItem(group, "insertErrorRoleDomainForUser", "insertErrorRoleDomainForUser");
			// Unlike its neighbours, this item's description is a phrase ("add default role for
			// user") rather than a copy of its key "insertDefaultRoleDomainForUser".
			TranslationItemsRecord insertDefaultRoleDomainAssociationItem = GetOrCreateItem(group, "insertDefaultRoleDomainForUser", "add default role for user");
			TranslationItemsRecord updateSuccessItem = GetOrCreateItem(group, "updateSuccess", "updateSuccess");
			TranslationItemsRecord updateErrorItem = GetOrCreateItem(group, "updateError", "updateError");
			TranslationItemsRecord deleteSuccessItem = GetOrCreateItem(group, "deleteSuccess", "deleteSuccess");
			// The variable reads "deleteSuccessDeletionRequest", but the key stored is
			// "deletionRequestSuccess". Lookups must use "deletionRequestSuccess".
			TranslationItemsRecord deleteSuccessDeletionRequestItem = GetOrCreateItem(group, "deletionRequestSuccess", "deletionRequestSuccess");
			TranslationItemsRecord deleteEmptyItem = GetOrCreateItem(group, "deleteEmpty", "deleteEmpty");
			TranslationItemsRecord deleteSuccessDIDGFromDGItem = GetOrCreateItem(group, "deleteSuccessDIDGFromDG", "deleteSuccessDIDGFromDG");
			TranslationItemsRecord deleteErrorDIDGFromDGItem = GetOrCreateItem(group, "deleteErrorDIDGFromDG", "deleteErrorDIDGFromDG");
			TranslationItemsRecord deleteSuccessDIDGFromDomainItem = GetOrCreateItem(group, "deleteSuccessDIDGFromDomain", "deleteSuccessDIDGFromDomain");
			TranslationItemsRecord deleteErrorDIDGFromDomainItem = GetOrCreateItem(group, "deleteErrorDIDGFromDomain", "deleteErrorDIDGFromDomain");
			TranslationItemsRecord deleteSuccessRoleUGFromDomainItem = GetOrCreateItem(group, "deleteSuccessRoleUGFromDomain", "deleteSuccessRoleUGFromDomain");
			TranslationItemsRecord deleteErrorRoleUGFromDomainItem = GetOrCreateItem(group, "deleteErrorRoleUGFromDomain", "deleteErrorRoleUGFromDomain");
			TranslationItemsRecord deleteSuccessUIUGFromUserItem = GetOrCreateItem(group, "deleteSuccessUIUGFromUser", "deleteSuccessUIUGFromUser");
			TranslationItemsRecord deleteErrorUIUGFromUserItem = GetOrCreateItem(group, "deleteErrorUIUGFromUser", "deleteErrorUIUGFromUser");
			TranslationItemsRecord deleteSuccessRoleDomainFromUserItem = GetOrCreateItem(group, "deleteSuccessRoleDomainFromUser", "deleteSuccessRoleDomainFromUser");
			TranslationItemsRecord deleteErrorRoleDomainFromUserItem = GetOrCreateItem(group, "deleteErrorRoleDomainFromUser", "deleteErrorRoleDomainFromUser");
			TranslationItemsRecord deleteRoleAndDomainNotPossibleItem = GetOrCreateItem(group, "deleteRoleAndDomainNotPossible", "deleteRoleAndDomainNotPossible");
			TranslationItemsRecord existingAssociationItem = GetOrCreateItem(group, "existingAssociation", "existingAssociation");
			TranslationItemsRecord invalidFormItem = GetOrCreateItem(group, "invalidForm", "invalidForm");
			TranslationItemsRecord fileNotFoundItem = GetOrCreateItem(group, "fileNotFound", "fileNotFound");
			TranslationItemsRecord fileAccessForbiddenItem = GetOrCreateItem(group, "fileAccessForbidden", "fileAccessForbidden");
			TranslationItemsRecord errorContactSupportItem = GetOrCreateItem(group, "errorContactSupport", "errorContactSupport");
			// The four favorite items take descriptive sentences. Their labels below wrap a {0}
			// placeholder in quotes, so each message refers to one named element.
			TranslationItemsRecord addFavoriteSuccessItem = GetOrCreateItem(group, "addFavoriteSuccess", "Success notification label when a user add a metadata as favorite");
			TranslationItemsRecord addFavoriteErrorItem = GetOrCreateItem(group, "addFavoriteError", "Error notification label when a user add a metadata as favorite");
			// The variable name is spelled "removeFavorit…", but the stored key is
			// "removeFavoriteSuccess". The variable name has no effect on what is stored.
			TranslationItemsRecord removeFavoritSuccessItem = GetOrCreateItem(group, "removeFavoriteSuccess", "Success notification label when a user remove a metadata from favorite");
			TranslationItemsRecord removeFavoriteErrorItem = GetOrCreateItem(group, "removeFavoriteError", "Error notification label when a user remove a metadata from favorite");
			TranslationItemsRecord orderingMetadataTypesMessageItem = GetOrCreateItem(group, "orderingMetadataTypesMessage", "orderingMetadataTypesMessage");
			// The six "…DeleteInProgress" keys below come in pairs: a metadata list, the advanced
			// module, and the portal, each with and without "WithDescending". The labels differ
			// only in mentioning descendants and, for the advanced module, in asking the user to
			// refresh the list.
			TranslationItemsRecord metadataInstancesDeleteInProgressItem = GetOrCreateItem(group, "metadataInstancesDeleteInProgress", "Notification for metadata list deletion with associations");
			TranslationItemsRecord metadataInstancesDeleteWithDescendingInProgressItem = GetOrCreateItem(group, "metadataInstancesDeleteWithDescendingInProgress", "Notification for metadata list deletion with associations and descending");
			TranslationItemsRecord advancedModuleMetadataInstanceDeleteInProgressItem = GetOrCreateItem(group, "advancedModuleMetadataInstanceDeleteInProgress", "Notification for metadata deletion with associations for advanced module");
			TranslationItemsRecord advancedModuleMetadataInstanceDeleteWithDescendingInProgressItem = GetOrCreateItem(group, "advancedModuleMetadataInstanceDeleteWithDescendingInProgress", "Notification for metadata deletion with associations and descending for advanced module");
			TranslationItemsRecord portalMetadataInstanceDeleteInProgressItem = GetOrCreateItem(group, "portalMetadataInstanceDeleteInProgress", "Notification for metadata deletion with associations for portal");
			TranslationItemsRecord portalMetadataInstanceDeleteWithDescendingInProgressItem = GetOrCreateItem(group, "portalMetadataInstanceDeleteWithDescendingInProgress", "Notification for metadata deletion with associations and descending for portal");
			TranslationItemsRecord successDuplicateAssociationItem = GetOrCreateItem(group, "successDuplicateAssociation", "success duplicate association");
			TranslationItemsRecord errorDuplicateAssociationItem = GetOrCreateItem(group, "errorDuplicateAssociation", "error duplicate association");
			TranslationItemsRecord subscriptionSuccessItem = GetOrCreateItem(group, "subscriptionSuccess", "Success notification label when a user subscribes to a metadata");
			TranslationItemsRecord subscriptionErrorItem = GetOrCreateItem(group, "subscriptionError", "Error notification label when a user subscribes to a metadata");
			TranslationItemsRecord unsubscriptionSuccessItem = GetOrCreateItem(group, "unsubscriptionSuccess", "Success notification label when a user unsubscribes from a metadata or from all his subscriptions");
			TranslationItemsRecord unsubscriptionErrorItem = GetOrCreateItem(group, "unsubscriptionError", "Error notification label when a user unsubscribes from a metadata or from all his subscriptions");
			// The subscription labels are created right after the items, ahead of the other French
			// labels. Because each call passes its own item variable, that position has no effect
			// on the pairing.
			GetOrCreateLabel(subscriptionSuccessItem, _french, "Vous êtes abonné aux modifications de cette métadonnée.");
			GetOrCreateLabel(subscriptionErrorItem, _french, "L'abonnement à cette métadonnée n'a pas pu être enregistré.");
			GetOrCreateLabel(unsubscriptionSuccessItem, _french, "Votre désabonnement a été enregistré.");
			GetOrCreateLabel(unsubscriptionErrorItem, _french, "Le désabonnement n'a pas pu être enregistré.");
			GetOrCreateLabel(subscriptionSuccessItem, _english, "You are subscribed to the changes of this metadata.");
			GetOrCreateLabel(subscriptionErrorItem, _english, "The subscription to this metadata could not be saved.");
			GetOrCreateLabel(unsubscriptionSuccessItem, _english, "Your unsubscription has been saved.");
			GetOrCreateLabel(unsubscriptionErrorItem, _english, "The unsubscription could not be saved.");

			// The labels from here through the end of the method follow the order of the item
			// declarations loosely. To find a given key's text, search for its variable name
			// rather than counting positions.
			GetOrCreateLabel(licenceMaxUsersReachedItem, _french, "Nombre maximum d'utilisateurs atteint pour votre licence.");

			GetOrCreateLabel(noSelectedElementsItem, _french, "Veuillez sélectionner un ou plusieurs éléments dans la liste de propositions.");

			GetOrCreateLabel(selectDomainItem, _french, "Veuillez sélectionner un ou plusieurs domaines dans la liste des propositions.");

			GetOrCreateLabel(selectDomainGroupItem, _french, "Veuillez sélectionner un ou plusieurs groupes dans la liste des propositions.");

			// This label holds one {0} placeholder and ends with ": " with nothing after it.
			// Filled with "A, B", it reads "Le(s) domaine(s) : A, B a/ont été inséré(s) avec
			// succès dans le groupe de domaines : ", leaving the group's name to follow the final
			// colon.
			GetOrCreateLabel(insertSuccessDIDGFromDGItem, _french, "Le(s) domaine(s) : {0} a/ont été inséré(s) avec succès dans le groupe de domaines : ");
			// Like the line above, this label has one {0} and ends with ": ". Here {0} holds the
			// domain groups and the single domain name follows the colon, so the two roles are
			// swapped compared with the previous label.
			GetOrCreateLabel(insertSuccessDIDGFromDomainItem, _french, "Insertion avec succès dans le(s) groupe(s) de domaines : {0} , le domaine : ");
			// This label has no placeholder. The listed (role, user group) pairs can only follow
			// the trailing ": ". The same shape is used by the other insert and delete result
			// labels that lack {0}.
			GetOrCreateLabel(insertSuccessRoleUserGroupItem, _french, "Succès lors de l'ajout de(s) (Rôle(s), Groupe(s) d'utilisateur(s)) : ");
			GetOrCreateLabel(insertErrorRoleUserGroupItem, _french, "Echec lors de l'ajout de(s) (Rôle(s), Groupe(s) d'utilisateur(s)) : ");
			// This label has one {0}, which holds the user groups; the user's name follows the
			// trailing ": ".
			GetOrCreateLabel(insertSuccessUIUGItem, _french, "Succès lors de l'ajout dans le(s) groupe(s) d'utilisateurs : {0}, de l'utilisateur : ");
			GetOrCreateLabel(insertSuccessRoleDomainAssociationItem, _french, "Succès lors de l'ajout de(s) (Rôle(s), Domaine(s)) : ");
			GetOrCreateLabel(insertErrorRoleDomainAssociationItem, _french, "Echec lors de l'ajout de(s) (Rôle(s), Domaine(s)) : ");
			// French text for the key "insertDefaultRoleDomainForUser". It lists role, user and
			// domain in parentheses, and those values follow the colon.
			GetOrCreateLabel(insertDefaultRoleDomainAssociationItem, _french, "Ajout du role par défaut pour le/les utilisateur(s) (Rôle(s), utilisateur(s), domaine) : ");
			GetOrCreateLabel(updateSuccessItem, _french, "Succès de la mise à jour");
			GetOrCreateLabel(updateErrorItem, _french, "Une erreur est survenue durant la mise à jour");
			// This message is for a delete request made with an empty selection. It is separate
			// from "noSelectedElements", which carries a general selection prompt.
			GetOrCreateLabel(deleteEmptyItem, _french, "Aucun élément sélectionné dans la liste. Veuillez sélectionner un ou plusieurs éléments avant de les supprimer à nouveau.");
			GetOrCreateLabel(deleteSuccessDIDGFromDGItem, _french, "Suppression confirmée du groupe de domaines pour le(s) domaine(s) : ");
			GetOrCreateLabel(deleteErrorDIDGFromDGItem, _french, "Echec de la suppression du groupe de domaines pour le(s) domaine(s) : ");
			GetOrCreateLabel(deleteSuccessDIDGFromDomainItem, _french, "Suppression confirmée du domaine pour le(s) groupe(s) de domaines : ");
			GetOrCreateLabel(deleteErrorDIDGFromDomainItem, _french, "Echec de la suppression du domaine pour le(s) groupe(s) de domaines : ");
			GetOrCreateLabel(deleteSuccessRoleUGFromDomainItem, _french, "Suppression confirmée du/des (Rôle(s), Groupe(s) d'utilisateurs) : ");
			GetOrCreateLabel(deleteErrorRoleUGFromDomainItem, _french, "Echec lors de la suppression de(s) (Rôle(s), Groupe(s) d'utilisateurs) : ");
			GetOrCreateLabel(deleteSuccessRoleDomainFromUserItem, _french, "Suppression avec succès du/des (Rôle(s), Domaine(s)) : ");
			GetOrCreateLabel(deleteErrorRoleDomainFromUserItem, _french, "Echec lors de la suppression de(s) (Rôle(s), Domaine(s)) : ");
			GetOrCreateLabel(deleteSuccessUIUGFromUserItem, _french, "Suppression confirmée de cet utilisateur de(s) groupe(s) d'utilisateur(s) : ");
			GetOrCreateLabel(deleteErrorUIUGFromUserItem, _french, "Echec lors de la suppression de l'utilisateur de(s) groupe(s) d'utilisateur(s) : ");
			// This message explains that a role deletion was refused because no other user holds
			// the same rights.
			GetOrCreateLabel(deleteRoleAndDomainNotPossibleItem, _french, "Impossible de supprimer le/les rôles choisis car aucun autre utilisateur ne dispose des mêmes droits");
			GetOrCreateLabel(existingAssociationItem, _french, "Cette association existe déjà, veuillez en choisir une autre");
			GetOrCreateLabel(invalidFormItem, _french, "Certaines informations nécessitent votre attention, merci de vérifier votre formulaire avant validation.");
			GetOrCreateLabel(fileNotFoundItem, _french, "Le fichier demandé n'existe pas.");
			GetOrCreateLabel(fileAccessForbiddenItem, _french, "Vous n'êtes pas autorisé à accéder au fichier demandé.");
			GetOrCreateLabel(errorContactSupportItem, _french, "Une erreur est survenue, veuillez vérifier le fichier de logs de l'application ou contacter le support technique.");
			GetOrCreateLabel(deleteSuccessItem, _french, "Succès de la suppression");
			// This text differs from "deleteSuccess": it says the deletion only takes effect once
			// the workflow is validated.
			GetOrCreateLabel(deleteSuccessDeletionRequestItem, _french, "Succès de la demande de suppression. La suppression sera effective lors de la validation du workflow.");
			// The \" escapes put literal double quotes around {0}. With {0} = "Sales", the French
			// text becomes "Sales" a été ajouté à vos favoris, with the name shown in quotes.
			GetOrCreateLabel(addFavoriteSuccessItem, _french, "\"{0}\" a été ajouté à vos favoris");
			// The four favorite labels each hold exactly one {0}. Whatever fills them must pass
			// one argument, in either language.
			GetOrCreateLabel(addFavoriteErrorItem, _french, "Une erreur s'est produite lors de l'ajout de \"{0}\" de vos favoris.");
			GetOrCreateLabel(removeFavoritSuccessItem, _french, "\"{0}\" a été supprimé à vos favoris");
			GetOrCreateLabel(removeFavoriteErrorItem, _french, "Une erreur s'est produite lors de la suppression de \"{0}\" de vos favoris.");
			// This message warns that reordered metadata types reach the menu only after the page
			// is saved and closed.
			GetOrCreateLabel(orderingMetadataTypesMessageItem, _french, "Après avoir ordonné les métadonnées, il est impératif de sauvegarder et fermer cette page avant que cela n'affecte le menu.");
			// This text and the next are for the metadata list. The "WithDescending" version also
			// names descendants.
			GetOrCreateLabel(metadataInstancesDeleteInProgressItem, _french, "La suppression des instances de métadonnées est en cours, ceci peut prendre du temps.");
			GetOrCreateLabel(metadataInstancesDeleteWithDescendingInProgressItem, _french, "La suppression des instances de métadonnées et de leurs descendances est en cours, ceci peut prendre du temps.");
			// The two advanced-module texts add a request to refresh the metadata list. The portal
			// texts below do not include that request.
			GetOrCreateLabel(advancedModuleMetadataInstanceDeleteInProgressItem, _french, "La suppression de l'instance de métadonnée est en cours, ceci peut prendre du temps. Veuillez rafraîchir la liste des métadonnées.");
			GetOrCreateLabel(advancedModuleMetadataInstanceDeleteWithDescendingInProgressItem, _french, "La suppression de l'instance de métadonnée et de sa descendance est en cours, ceci peut prendre du temps. Veuillez rafraîchir la liste des métadonnées.");
			GetOrCreateLabel(portalMetadataInstanceDeleteInProgressItem, _french, "La suppression de l'instance de métadonnée est en cours, ceci peut prendre du temps.");
			GetOrCreateLabel(portalMetadataInstanceDeleteWithDescendingInProgressItem, _french, "La suppression de l'instance de métadonnée et de sa descendance est en cours, ceci peut prendre du temps.");
			// These texts report whether associations were imported into a duplicated metadata;
			// the next line is the failure version.
			GetOrCreateLabel(successDuplicateAssociationItem, _french, "Les associations ont été importées dans la métadonnée dupliquée.");
			GetOrCreateLabel(errorDuplicateAssociationItem, _french, "Les associations n'ont pas pu être importées dans la métadonnée dupliquée");

			GetOrCreateLabel(licenceMaxUsersReachedItem, _english, "You have reached the maximum number of users for your license");
			GetOrCreateLabel(noSelectedElementsItem, _english, "Please select one or more items in the list");
			GetOrCreateLabel(selectDomainItem, _english, "Please select one or more domain(s) in the list");
			GetOrCreateLabel(selectDomainGroupItem, _english, "Please select one or more group(s) of domains in the list");
			// Like the French version, this label holds one {0} for the domains and ends with ": "
			// for the group's name. With {0} = "A, B" it reads "Insert successfully the domain(s)
			// : A, B into the group of domains: ".
			GetOrCreateLabel(insertSuccessDIDGFromDGItem, _english, "Insert successfully the domain(s) : {0} into the group of domains: ");
			GetOrCreateLabel(insertSuccessDIDGFromDomainItem, _english, "Insert successfully into group(s) of domains: {0} , the domain: ");
			GetOrCreateLabel(insertSuccessRoleUserGroupItem, _english, "Success while trying to add (Role(s), User group(s)): ");
			GetOrCreateLabel(insertErrorRoleUserGroupItem, _english, "Fail while trying to add (Role(s), User group(s)): ");
			// This label has one {0}, which holds the user groups; the user's name follows the
			// final ": ".
			GetOrCreateLabel(insertSuccessUIUGItem, _english, "Insert successfully into group(s) of users: {0} , the user: ");
			GetOrCreateLabel(insertSuccessRoleDomainAssociationItem, _english, "Success while trying to add (Role(s), Domain(s)): ");
			GetOrCreateLabel(insertErrorRoleDomainAssociationItem, _english, "Fail while trying to add (Role(s), Domain(s)): ");
			GetOrCreateLabel(insertDefaultRoleDomainAssociationItem, _english, "Add default role for this/those user(s) (Role(s), user(s), domain) : ");
			GetOrCreateLabel(updateSuccessItem, _english, "Successful update");
			GetOrCreateLabel(updateErrorItem, _english, "An error occurred during the update");
			GetOrCreateLabel(deleteEmptyItem, _english, "There are no selected elements from the list. Please try to select one or more elements and delete again");
			// This label has no placeholder. The removed items can only follow the trailing ": ",
			// matching the French text.
			GetOrCreateLabel(deleteSuccessDIDGFromDGItem, _english, "Success while trying to remove from the group of domains this/those domain(s): ");
			GetOrCreateLabel(deleteErrorDIDGFromDGItem, _english, "Fail while trying to remove from the group of domains this/those domain(s): ");
			GetOrCreateLabel(deleteSuccessDIDGFromDomainItem, _english, "Success while trying to remove from the domain this/those group(s) of domain(s): ");
			GetOrCreateLabel(deleteErrorDIDGFromDomainItem, _english, "Fail while trying to remove from the domain this/those group(s) of domain(s): ");
			GetOrCreateLabel(deleteSuccessRoleUGFromDomainItem, _english, "Success while trying to remove (Role(s), User group): ");
			GetOrCreateLabel(deleteErrorRoleUGFromDomainItem, _english, "Fail while trying to remove (Role(s), User group): ");
			GetOrCreateLabel(deleteSuccessRoleDomainFromUserItem, _english, "Success while trying to remove (Role(s), Domain(s)): ");
			GetOrCreateLabel(deleteErrorRoleDomainFromUserItem, _english, "Fail while trying to remove (Role(s), Domain(s)): ");
			GetOrCreateLabel(deleteSuccessUIUGFromUserItem, _english, "Success while trying to remove from the user those groups : ");
			GetOrCreateLabel(deleteErrorUIUGFromUserItem, _english, "Fail while trying to remove from the user those groups : ");
			GetOrCreateLabel(deleteRoleAndDomainNotPossibleItem, _english, "Unable to delete chosen role(s) because no other user has the same rights");
			GetOrCreateLabel(existingAssociationItem, _english, "This association already exists, please choose another one");
			// English text for "invalidForm", shown when a form has fields that need attention
			// before it is submitted.
			GetOrCreateLabel(invalidFormItem, _english, "Some informations need your attention, please review your form before validation.");
			GetOrCreateLabel(fileNotFoundItem, _english, "The requested file does not exist.");
			GetOrCreateLabel(fileAccessForbiddenItem, _english, "You are not authorized to access to the requested file.");
			GetOrCreateLabel(errorContactSupportItem, _english, "An error occured while deleting users, please check the application logs file or contact support.");
			GetOrCreateLabel(deleteSuccessItem, _english, "The deletion was successful");
			GetOrCreateLabel(deleteSuccessDeletionRequestItem, _english, "Deletion request success. The deletion will be real on workflow validation.");
			// As in French, the escaped quotes surround the single {0}. With {0} = "Sales", the
			// message reads "Sales" has been added to your favorites.
			GetOrCreateLabel(addFavoriteSuccessItem, _english, "\"{0}\" has been added to your favorites.");
			GetOrCreateLabel(addFavoriteErrorItem, _english, "An error occurred while adding \"{0}\" to your favorites.");
			GetOrCreateLabel(removeFavoritSuccessItem, _english, "\"{0}\" has been removed from your favorite");
			GetOrCreateLabel(removeFavoriteErrorItem, _english, "An error occurred while removing \"{0}\" from your favorites.");
			GetOrCreateLabel(orderingMetadataTypesMessageItem, _english, "After ordering the metadata, it is imperative to save and close this page before it affects the menu.");
			GetOrCreateLabel(metadataInstancesDeleteInProgressItem, _english, "The removal of metadata instances is in progress, this may take a while.");
			GetOrCreateLabel(metadataInstancesDeleteWithDescendingInProgressItem, _english, "The removal of metadata instances and their descendances is in progress, this may take a while.");
			// The advanced-module English texts, like the French ones, end with a request to
			// refresh the metadata list.
			GetOrCreateLabel(advancedModuleMetadataInstanceDeleteInProgressItem, _english, "The removal of metadata instance is in progress, this may take a while. Please refresh the metadata list.");
			GetOrCreateLabel(advancedModuleMetadataInstanceDeleteWithDescendingInProgressItem, _english, "The removal of metadata instance and its descendants is in progress, this may take a while. Please refresh the metadata list.");
			GetOrCreateLabel(portalMetadataInstanceDeleteInProgressItem, _english, "The removal of metadata instance is in progress, this may take a while.");
			GetOrCreateLabel(portalMetadataInstanceDeleteWithDescendingInProgressItem, _english, "The removal of metadata instance and its descendants is in progress, this may take a while.");
			// English versions of the duplicate-association result messages; the next line is the
			// failure case.
			GetOrCreateLabel(successDuplicateAssociationItem, _english, "Associations have been imported into the duplicate metadata.");
			GetOrCreateLabel(errorDuplicateAssociationItem, _english, "Associations could not be imported into the duplicate metadata");
		}
		/// <summary>
		/// Seeds two labels for the element types named in the keys "scheduleUsingScheduleAgent"
		/// and "connectorUsingScheduleAgent". This group name has no "Enum." prefix, unlike the
		/// groups seeded further down.
		/// </summary>
		public void EnumElementTypeUsingScheduleAgent()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("EnumElementTypeUsingScheduleAgent", "Messages associated to Element type using shedule agent ", _keyedElementsType);
			// The variables are named SCHEDULE and CONNECTOR, but the stored keys are
			// "scheduleUsingScheduleAgent" and "connectorUsingScheduleAgent"; lookups use those
			// keys.
			TranslationItemsRecord SCHEDULE = GetOrCreateItem(group, "scheduleUsingScheduleAgent", "schedule type using schedule agent");
			TranslationItemsRecord CONNECTOR = GetOrCreateItem(group, "connectorUsingScheduleAgent", "connector type using schedule agent");
			GetOrCreateLabel(SCHEDULE, _french, "Planification");
			GetOrCreateLabel(CONNECTOR, _french, "Connecteur");
			GetOrCreateLabel(SCHEDULE, _english, "Schedule");
			GetOrCreateLabel(CONNECTOR, _english, "Connector");
		}
		
		/// <summary>
		/// Seeds the result messages for user grid options under the group name
		/// "EnumUserGridOptionsResult", which is not the same as this method's name. There are
		/// three operations (add, update, delete), and each has a success key and an error key.
		/// </summary>
		public void EnumUserGridOptions()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("EnumUserGridOptionsResult", "Messages associated to user grid options ", _keyedElementsType);
			// The keys "addSuccess", "updateSuccess" and so on reappear in
			// "Enum.ScheduleSettingsManagementResult". Only the group name decides which set of
			// texts is returned.
			TranslationItemsRecord successAdd = GetOrCreateItem(group, "addSuccess", "add user grid options succeeded");
			TranslationItemsRecord errorAdd = GetOrCreateItem(group, "addError", "error add user grid options");
			TranslationItemsRecord successUpdate = GetOrCreateItem(group, "updateSuccess", "update user grid option succeeded");
			TranslationItemsRecord errorUpdate = GetOrCreateItem(group, "updateError", "error update user grid options ");
			TranslationItemsRecord successDelete = GetOrCreateItem(group, "deleteSuccess", "delete user grid option succeeded");
			TranslationItemsRecord errorDelete = GetOrCreateItem(group, "deleteError", "delete error user grid options succeeded");

			GetOrCreateLabel(successAdd, _french, "Vos paramètres ont été sauvegardés avec succès");
			// The errorAdd and errorUpdate items get identical texts in both languages. The two
			// keys still stay separate, so changing one text leaves the other as it is.
			GetOrCreateLabel(errorAdd, _french, "Une erreur s'est produite lors de la sauvegarde de vos paramètres");
			GetOrCreateLabel(successUpdate, _french, "Vos paramètres ont été mis à jour avec succès");
			GetOrCreateLabel(errorUpdate, _french, "Une erreur s'est produite lors de la sauvegarde de vos paramètres");
			GetOrCreateLabel(successDelete, _french, "Vos paramètres ont été supprimés avec succès");
			GetOrCreateLabel(errorDelete, _french, "Une erreur s'est produite lors de la suppression de vos paramètres");

			GetOrCreateLabel(successAdd, _english, "Your settings have been successfully saved");
			GetOrCreateLabel(errorAdd, _english, "An error occurred while saving your settings");
			GetOrCreateLabel(successUpdate, _english, "Your settings have been successfully updated");
			GetOrCreateLabel(errorUpdate, _english, "An error occurred while saving your settings");
			GetOrCreateLabel(successDelete, _english, "Your settings have been successfully deleted");
			GetOrCreateLabel(errorDelete, _english, "An error occurred while deleting your settings");
		}
		/// <summary>
		/// Seeds the synonym registration results under "Enum.SynonymManagementResult". Every label
		/// here holds one {0} placeholder in both languages.
		/// </summary>
		public void EnumSynonymManagementResult()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("Enum.SynonymManagementResult", "Synonym registration result messages", _keyedElementsType);
			TranslationItemsRecord messageAddSuccess = GetOrCreateItem(group, "messageAddSuccess", "Result message for adding synonym with success");
			// The variable is plural ("Synonyms") but the stored key is singular:
			// "messageSynonymAlreadyExists".
			TranslationItemsRecord messageSynonymsAlreadyExists = GetOrCreateItem(group, "messageSynonymAlreadyExists", "Result message for already existing synonyms.");
			TranslationItemsRecord messageAddSynonymError = GetOrCreateItem(group, "messageAddSynonymError", "Result message for error on adding synonyms");
			TranslationItemsRecord messageUpdateSuccess = GetOrCreateItem(group, "messageUpdateSuccess", "Result message for update synonyms with success");
			// Unlike the other keys of this group, this one has no "message" prefix: the stored
			// key is "updateError". Code that asks for the synonym update error must use that
			// exact key.
			TranslationItemsRecord messageUpdateSynonymError = GetOrCreateItem(group, "updateError", "Result message for error on updating synonyms");
			TranslationItemsRecord messageDeleteSynonymSuccess = GetOrCreateItem(group, "messageDeleteSynonymSuccess", "Result message for deleting synonyms with success");
			TranslationItemsRecord messageDeleteSynonymError = GetOrCreateItem(group, "messageDeleteSynonymError", "Result message for error on deleting synonyms");

			// With {0} = "auto, voiture", the French text reads "Les synonymes auto, voiture ont
			// été ajoutés". The other six labels put the term whose synonyms changed into {0}.
			GetOrCreateLabel(messageAddSuccess, _french, "Les synonymes {0} ont été ajoutés");
			GetOrCreateLabel(messageSynonymsAlreadyExists, _french, "Des synonymes ont déjà été définis pour {0}.");
			GetOrCreateLabel(messageAddSynonymError, _french, "Erreur lors de l'ajout des synonymes pour {0}.");
			GetOrCreateLabel(messageUpdateSuccess, _french, "Succès lors de la mise à jour des synonymes pour {0}");
			GetOrCreateLabel(messageUpdateSynonymError, _french, "Les synonymes pour {0} n'ont pas pu être mis à jour.");
			GetOrCreateLabel(messageDeleteSynonymSuccess, _french, "Les synonymes pour {0} ont été correctement supprimés");
			GetOrCreateLabel(messageDeleteSynonymError, _french, "Erreur lors de la suppression des synonymes pour {0}");
			GetOrCreateLabel(messageAddSuccess, _english, "The synonyms {0} has been added");
			GetOrCreateLabel(messageSynonymsAlreadyExists, _english, "Synonyms have already been defined for {0}.");
			GetOrCreateLabel(messageAddSynonymError, _english, "Error while trying to add synonyms for {0}.");
			GetOrCreateLabel(messageUpdateSuccess, _english, "Synonyms for {0} updated successfully.");
			GetOrCreateLabel(messageUpdateSynonymError, _english, "The synonyms for {0} could not be updated.");
			GetOrCreateLabel(messageDeleteSynonymSuccess, _english, "The synonyms for {0} has been correctly deleted.");
			GetOrCreateLabel(messageDeleteSynonymError, _english, "Error while trying to delete synonyms for {0}.");
		}
		/// <summary>
		/// Seeds the user-setting messages under "Enum.UserSettings". Here the delete keys put the
		/// outcome first ("successDelete", "errorDelete"), while the other groups in this file use
		/// "deleteSuccess" and "deleteError". There is also a generic "error" key and a "notExist"
		/// key for a setting that is not found.
		/// </summary>
		public void EnumUserSettings()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("Enum.UserSettings", "Messages associated to user setting ", _keyedElementsType);
			TranslationItemsRecord successAdd = GetOrCreateItem(group, "addSuccess", "add user setting succeeded");
			TranslationItemsRecord successUpdate = GetOrCreateItem(group, "updateSuccess", "update user setting succeeded");
			// "notExist" exists only in this group. It is the result for a setting that cannot be
			// found, separate from the generic "error".
			TranslationItemsRecord notExist = GetOrCreateItem(group, "notExist", "Not exists user setting");
			TranslationItemsRecord error = GetOrCreateItem(group, "error", "internal error in add/update/delete user setting ");
			TranslationItemsRecord errorDelete = GetOrCreateItem(group, "errorDelete", "error in delete user setting ");
			TranslationItemsRecord successDelete = GetOrCreateItem(group, "successDelete", "sucess in add/update/delete user setting ");

			// This group has no French or English label for an add error or an update error; those
			// outcomes are covered by the single "error" item.
			GetOrCreateLabel(successAdd, _french, "Vos paramètres ont été ajoutés avec succès");
			GetOrCreateLabel(successUpdate, _french, "Vos paramètres ont été mis à jour avec succès");
			GetOrCreateLabel(notExist, _french, "Le paramètre n'existe pas");
			GetOrCreateLabel(error, _french, "Une erreur s'est produite");
			GetOrCreateLabel(successDelete, _french, "la suppression du paramètre a été réalisé");
			GetOrCreateLabel(errorDelete, _french, "la suppression du paramètre n'a pas pu être réalisé");

			// In the English block the update label is set before the add label. Each call names
			// its item, so this order does not change the result.
			GetOrCreateLabel(successUpdate, _english, "The parameters was successfully updated");
			GetOrCreateLabel(successAdd, _english, "The parameters was successfully created");
			GetOrCreateLabel(notExist, _english, "Parameter does not exist");
			GetOrCreateLabel(error, _english, "An internal error is produced");
			GetOrCreateLabel(successDelete, _english, "the deletion of the parameter has been carried out");
			GetOrCreateLabel(errorDelete, _english, "the deletion of the parameter could not be carried out");
		}
		/// <summary>
		/// Seeds the schedule-setting results under "Enum.ScheduleSettingsManagementResult", a name
		/// that is not the same as this method's. There are seven keys: success and error for add,
		/// update and delete, plus a generic "error".
		/// </summary>
		public void EnumScheduleSettingManagement()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("Enum.ScheduleSettingsManagementResult", "Messages associated to schedule setting status", _keyedElementsType);
			TranslationItemsRecord successAdd = GetOrCreateItem(group, "addSuccess", "add schedule setting succeeded");
			TranslationItemsRecord errorAdd = GetOrCreateItem(group, "addError", "add schedule setting error");
			TranslationItemsRecord successUpdate = GetOrCreateItem(group, "updateSuccess", "update schedule setting succeeded");
			TranslationItemsRecord errorUpdate = GetOrCreateItem(group, "updateError", "update schedule setting error");
			TranslationItemsRecord successDelete = GetOrCreateItem(group, "deleteSuccess", "delete schedule setting succeeded");
			TranslationItemsRecord errorDelete = GetOrCreateItem(group, "deleteError", "delete schedule setting error");
			TranslationItemsRecord error = GetOrCreateItem(group, "error", "internal error in add/update/delete schedule setting ");

			// These French texts begin with a lowercase letter and are passed exactly as written.
			// Any capitalisation on screen depends on the code that displays them.
			GetOrCreateLabel(successAdd, _french, "les paramètres ont été ajoutés avec succès");
			GetOrCreateLabel(errorAdd, _french, "les paramètres n'ont pas pu être ajoutés");
			GetOrCreateLabel(successUpdate, _french, "les paramètres ont été mis à jour avec succès");
			GetOrCreateLabel(errorUpdate, _french, "les paramètres n'ont pas pu être mis à jour");
			GetOrCreateLabel(successDelete, _french, "les paramètres ont été supprimés avec succès");
			GetOrCreateLabel(errorDelete, _french, "les paramètres n'ont pas pu être supprimés");
			GetOrCreateLabel(error, _french, "une erreur s'est produite");

			// English labels for the same seven items, in the same order as the French block; the
			// last one is for the generic "error" key.
			GetOrCreateLabel(successAdd, _english, "The parameters have been added successfully");
			GetOrCreateLabel(errorAdd, _english, "The parameters could not be added");
			GetOrCreateLabel(successUpdate, _english, "The parameters were successfully updated");
			GetOrCreateLabel(errorUpdate, _english, "The parameters could not be updated");
			GetOrCreateLabel(successDelete, _english, "The parameters were successfully deleted");
			GetOrCreateLabel(errorDelete, _english, "The parameters could not be deleted");
			GetOrCreateLabel(error, _english, "An internal error has produced");
		}
	}
}
