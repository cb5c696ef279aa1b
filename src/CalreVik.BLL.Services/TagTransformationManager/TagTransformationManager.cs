/*
 * Converts field text between a stored form, where references are tokens such as {{M:42}}, {{U:7}}
 * or {{I:3}}, and the forms a client renders or edits. ToClientValue picks a path by usage:
 * rendering turns tokens into HTML links or computed values, editing turns them into [label],
 * @First Last@ or @InternalName, and the remove paths strip tokens or markup. ParseClientValue
 * goes the other way, resolving [label] and @First Last@ back to tokens through metadata and user
 * searches, then removing script tags. ForRendering and RenderFieldTagDefinition call
 * CheckContextInitialization and read the mode, rights and user that SetContext stores, so
 * SetContext must be called before them.
 */
using LightInject;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserSearch;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Consts;
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;
using MoreLinq;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

using HtmlAgilityPack;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Services.TagTransformationManager
{
	[ServiceConfiguration(typeof(ITagTransformationManager), Lifetime = Framework.Net.ServiceLifetime.InstancePerRequest)]
	public class TagTransformationManager : Core.Services.Abstractions.ServiceWithContextBase, ITagTransformationManager
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
		private readonly IMetadataInstanceFullTextSearchService _metadataInstanceFullTextSearchService;
		private readonly IUserService _userService;
		private readonly IMetadataInstanceService _metadataInstanceService;
		private readonly IUserSearchService _userSearchService;
		private readonly IUrlProvider _urlProvider;
		/// <summary>
		/// Context state filled by SetContext; it stays at default values until then.
		/// </summary>
		private MetadataConsultationModes _preferredConsultationMode;
		private UserRights _rights;
		private IUserInfos _userInfos;
		private readonly IFieldTagsDefinitionService _fieldTagsDefinitionService;
		private readonly IApplicationSettingService _applicationSettingService;
		private readonly ISettingDefinitionService _settingDefinitionService;
		private readonly ISettingUsageService _settingUsageService;
		/// <summary>
		/// Matches a stored token: one letter as designation, then digits as id, with the whole
		/// token in the data group; "{{M:42}}" gives designation M and id 42.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex RegexReplaceStoredValue = new("(?<data>\\{\\{(?<designation>[A-Za-z])\\:(?<id>\\d+)\\}\\})", RegexOptions.Compiled);
		private static readonly System.Text.RegularExpressions.Regex RegexUserTagClientValue = new(@"(?<referencedUser>[@](?<fullName>(?<FirstName>[\p{L}'’-]+)\s+(?<LastName>[\p{L}'’-]+\s*)+)[@])", RegexOptions.Compiled);
		/// <summary>
		/// Matches a bracketed label such as [Paris]; the label group excludes the brackets, and
		/// the metadata group keeps them for replacement.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex RegexMetadataTagClientValue = new("(?<metadata>\\[(?<label>[^\\]]+)\\]){1}", RegexOptions.Compiled);
		/// <summary>
		/// Removes each script element along with the whitespace around it, stopping at the first
		/// closing tag that follows.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex RegexRemoveScriptTags = new("\\s*<script[^>]*>[\\s\\S]*?<\\/script>\\s*", RegexOptions.Compiled);
		private readonly IWorkflowEngine _workflowEngine;
		private readonly IMetadataFamilyService _metadataFamilyService;
		/// <summary>
		/// Separator setting read once in the constructor; _separatorValue may be null, and
		/// ParseClientValue then falls back to the definition's default.
		/// </summary>
		private readonly ISettingDefinition _settingDefinitionSeparator;
		private readonly Core.Entities.Settings.ApplicationSetting _separatorValue;
		/// <summary>
		/// Allowed creation-workflow states, loaded on the first ParseClientValue call that finds a
		/// label and reused for later calls on this instance, whatever user they pass.
		/// </summary>
		private IEnumerable<long> _workflowAllowedStates;

		public TagTransformationManager(IMetadataInstanceSearchService metadataInstanceSearchService, IMetadataInstanceFullTextSearchService metadataInstanceFullTextSearchService, IUserService userService, IMetadataInstanceService metadataInstanceService, IUserSearchService userSearchService, IUrlProvider urlProvider,
			IFieldTagsDefinitionService fieldTagsDefinitionService,
			IWorkflowEngine workflowEngine, IMetadataFamilyService metadataFamilyService,
			IApplicationSettingService applicationSettingService, ISettingDefinitionService settingDefinitionService, ISettingUsageService settingUsageService)
		{
			_metadataInstanceSearchService = metadataInstanceSearchService;
			_metadataInstanceFullTextSearchService = metadataInstanceFullTextSearchService;
			_userService = userService;
			_metadataInstanceService = metadataInstanceService;
			_userSearchService = userSearchService;
			_urlProvider = urlProvider;
			_fieldTagsDefinitionService = fieldTagsDefinitionService;
			_workflowEngine = workflowEngine;
			_metadataFamilyService = metadataFamilyService;
			_applicationSettingService = applicationSettingService;
			_settingDefinitionService = settingDefinitionService;
			_settingUsageService = settingUsageService;

			// The separator definition and value are loaded during construction, so every new
			// instance performs these setting lookups.
			var settingUsage = _settingUsageService.GetByName("ApplicationSettings");

			_settingDefinitionSeparator = _settingDefinitionService.GetByKey("Separator_Labels", settingUsage);
			_separatorValue = _applicationSettingService.GetByKey("Separator_Labels", true);
		}

		/// <summary>
		/// Stores the consultation mode, rights and current user used by link building and field
		/// tags, and raises IsContextSet.
		/// </summary>
		public void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, IUserInfos userInfos)
		{
			IsContextSet = true;
			_preferredConsultationMode = preferredConsultationMode;
			_rights = rights;
			_userInfos = userInfos;
		}

		/// <summary>
		/// Null or empty text is returned unchanged, and any exception is logged and the original
		/// text returned. ForRendering catches its own errors and returns an empty string, so those
		/// never reach this handler.
		/// </summary>
		public string ToClientValue(string text, DataUsageEnum dataUsage, DataType? dataType = null, long? languageId = null)
		{
			try
			{
				if (string.IsNullOrEmpty(text))
					return text;

				switch (dataUsage)
				{
					case DataUsageEnum.ForRendering:
						return ForRendering(text, dataType, languageId);
					case DataUsageEnum.RemoveTag:
						return RemoveTag(text);
					case DataUsageEnum.RemoveHtmlTag:
						// Markup is stripped first, then the result is rendered with no data type,
						// so any remaining angle brackets get spaced.
						var cleanText = RemoveHtmlTag(text);

						return ForRendering(cleanText, null, languageId);

					case DataUsageEnum.ForEditor:
					case DataUsageEnum.ForExport:
					case DataUsageEnum.ElementNameOnly:

						return ForEditing(text);
					case DataUsageEnum.ForCompositeKey:
						return text;
					default:
						throw new NotImplementedException("Unhandled case : " + dataUsage);
				};
			}
			catch (Exception ex)
			{
				Logger.Warn(ex, "Error while evaluating FieldValue " + text);
				return text;
			}
		}

		private string RemoveTag(string text)
		{
			// String.Replace removes every occurrence of the token, so "a {{U:3}} b {{U:3}}"
			// becomes "a  b ".
			foreach (Match match in RegexReplaceStoredValue.Matches(text))
			{
				text = text.Replace(match.Groups["data"].Value, string.Empty);
			}

			return text;
		}

		private string RemoveHtmlTag(string text)
		{
			// Each tag becomes a carriage return so words on either side stay apart:
			// "<p>a</p><p>b</p>" gives "\ra\r\rb\r".
			return Regex.Replace(text, "<[^>]*>", "\r", RegexOptions.Multiline);
		}

		private string ForRendering(string text, DataType? dataType, long? languageId)
		{
			CheckContextInitialization();
			try
			{
				if (string.IsNullOrEmpty(text))
					return text;

				// Outside rich text, brackets are padded so they cannot form markup ("<b>" becomes
				// "< b >"). This runs before links are inserted, so the generated anchors are left
				// intact.
				if (dataType == null || !dataType.Is("RichMultilineText"))
				{
					text = text.Replace("<", "< ").Replace(">", " >");
				}

				// All metadata ids, deleted instances included, are loaded in one call so the loop
				// below reads from a dictionary instead of querying per token.
				var metadataIds = RegexReplaceStoredValue.Matches(text).Distinct().Where(m => m.Groups["designation"].Value == "M").Select(m => Convert.ToInt64(m.Groups["id"].Value)).ToList();
				var metadatas = _metadataInstanceService.GetByIdsFromDataBaseWithDeletedInstances(metadataIds).ToDictionary(m => m.Id);

				foreach (Match match in RegexReplaceStoredValue.Matches(text).Distinct())
				{
					var designation = match.Groups["designation"].Value;
					var id = Convert.ToInt64(match.Groups["id"].Value);
					switch (designation)
					{
						case "M":
							// A token whose metadata was not found is left as it is.
							var metadata = metadatas.TryGetValue(id, out var foundMetadata) ? foundMetadata : null;
							if (metadata == null)
								continue;

							var metadataUrl = _urlProvider.GetMetadataUrl(metadata, null, _preferredConsultationMode, _rights);
							var htmlHref = @"href='" + metadataUrl + @"'";
							var crossedText = @"class=""crossed-text""";
							// The href is added only for a non-empty URL, and a deleted instance
							// with a URL gets the crossed-text class. The anchor keeps the square
							// brackets of the editing form around it.
							var link = $"[<a id=\"tagUrl\" {(metadata.IsDeleted && !string.IsNullOrEmpty(metadataUrl) ? crossedText : "")}{(!string.IsNullOrEmpty(metadataUrl) ? htmlHref : "")}>{metadata.GetMainLabel(languageId)}</a>]";
							text = text.Replace(match.Groups["data"].Value, link);
							break;

						case "U":
							// An unknown user leaves the token unchanged.
							var user = _userService.GetById(id, true, false);
							if (user == null)
								continue;

							var url = _urlProvider.GetUserProfileUrl(user.Id.Value);
							var userLink = $"<a href='{url}'>{user.FullName}</a>";
							text = text.Replace(match.Groups["data"].Value, userLink);
							break;

						case "I":
							// Field tokens become the current value of their field tag, formatted
							// for the same data type.
							var fieldDefinition = RenderFieldTagDefinition(id, dataType);
							text = text.Replace(match.Groups["data"].Value, fieldDefinition);
							break;
					}
				}

				return text;
			}
			catch (Exception)
			{
				// Any failure yields an empty string, not partly rendered text.
				return "";
			}
		}

		/// <summary>
		/// Produces the forms that ParseClientValue and ParseClientInitialValue read back. Metadata
		/// is looked up among live instances first, then deleted ones, and its label is taken
		/// without a language.
		/// </summary>
		private string ForEditing(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			foreach (Match match in RegexReplaceStoredValue.Matches(text))
			{
				var id = Convert.ToInt64(match.Groups["id"].Value);
				var designation = match.Groups["designation"].Value;
				switch (designation)
				{
					case "M":
						var metadata = _metadataInstanceService.GetByIdFromDataBase(id) ?? _metadataInstanceService.GetDeletedById(id);
						if (metadata == null)
							continue;
						text = text.Replace(match.Groups["data"].Value, "[" + metadata.GetMainLabel() + "]");
						break;

					case "U":
						var user = _userService.GetById(id, true, false);
						if (user == null)
							continue;

						text = text.Replace(match.Groups["data"].Value, "@" + user.FullName + "@");
						break;

					case "I":
						var fieldDefinition = _fieldTagsDefinitionService.GetById(id, false, false);
						// No closing @ is written, matching the @InternalName form that
						// ParseClientInitialValue replaces.
						text = text.Replace(match.Groups["data"].Value, "@" + fieldDefinition.InternalName);
						break;
				}
			}

			return text;
		}

		/// <summary>
		/// Maps a field tag's internal name to a value taken from the current user or the clock.
		/// Unknown names, and date values requested for a data type that is neither plain string
		/// nor temporal, give an empty string.
		/// </summary>
		public string RenderFieldTagDefinition(long tagDefinitionId, DataType? dataType, bool forUserTimezone = true)
		{
			CheckContextInitialization();
			var fieldTagDefinition = _fieldTagsDefinitionService.GetById(tagDefinitionId, false, false);

			switch (fieldTagDefinition.InternalName)
			{
				case "CurrentUser.FirstName":
					return _userInfos.FirstName;
				case "CurrentUser.LastName":
					return _userInfos.LastName;
				case "CurrentUser.Login":
					return _userInfos.Login;
				case "CurrentUser.Mail":
					return _userInfos.Email;
				case "CurrentDate":

					DateTime? date = GetDateTime(forUserTimezone);

					// With no type or a plain string, the short date pattern of the current
					// culture is used; temporal types get the invariant storage format.
					if (dataType == null || dataType.IsClearString())
						return date?.ToString("d");
					if (dataType.IsTemporal())
						return date?.ToString(StorageFormattingConsts.StringStorageDateFormat, CultureInfo.InvariantCulture);
					break;
				case "CurrentTime":
					DateTime? time = GetDateTime(forUserTimezone);
					return time?.TimeOfDay.ToString(StorageFormattingConsts.StringStorageTimeSpanFormat, CultureInfo.InvariantCulture);
				case "CurrentDateTime":
					DateTime? dateTime = GetDateTime(forUserTimezone);
					if (dataType == null || dataType.IsClearString())						
						return dateTime?.ToString("g");
					if (dataType.IsTemporal())						
						return dateTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc, CultureInfo.InvariantCulture);
					break;
				case "Metadata.Id":
					throw new NotImplementedException();
				default:
					return "";
			}

			return "";
		}

		/// <summary>
		/// Takes UtcNow, converted to the user's time zone when requested.
		/// </summary>
		private static DateTime? GetDateTime(bool forUserTimezone)
		{
			var dateTime = DateTime.UtcNow;
			
			if (forUserTimezone)
				return DataTypeConversionManager.ConvertToTimeZoneUser(dateTime);
			
			return dateTime;
		}

		public string ParseClientValue(string text, IUserExtendedInfos user, long? languageId, List<RoleAndDomain> rights, bool applyAutoComplete = true, bool verifyIntegrityHtml = true,
			List<MetadataInstance> metadataInstances = null)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			//Remove control chars. For example, from word import, value can have control chars that can't be parsed when tranformation json to object.
			text = StringTools.RemoveForbiddenCharacter(text);

			if (applyAutoComplete)
			{
				var separator = _separatorValue != null ? _separatorValue.SettingRawValue : _settingDefinitionSeparator.DefaultValue;

				// Matches with the same text are kept once, since a single Replace rewrites every
				// copy.
				var matches = RegexMetadataTagClientValue.Matches(text).DistinctBy(m => m.Value).ToList();

				if (matches.Count > 0)
				{
					if (_workflowAllowedStates == null)
					{
						_workflowAllowedStates = _workflowEngine.GetAllowedStatesOfCreationWorkflow(user).ToList();
					}
					bool useFullTextSearch = _applicationSettingService.GetSettingValue("Technical_FullTextSearch", true).Equals("true", StringComparison.OrdinalIgnoreCase);
					foreach (Match match in matches)
					{
						MetadataInstance matchingMetadata = null;

						// The label is HTML-decoded and inner tags dropped: "Caf&eacute;
						// <i>Noir</i>" becomes "Café Noir".
						string metadataLabel = WebUtility.HtmlDecode(match.Groups["label"].Value);
						metadataLabel = Regex.Replace(metadataLabel, "<.*?>", string.Empty);

						// Instances supplied by the caller are checked first by their label in the
						// requested language. A live match is used without searching, while a
						// deleted match is kept only as the fallback further down.
						if (metadataInstances != null && metadataInstances.Any())
						{
							matchingMetadata = metadataInstances.FirstOrDefault(m => m.GetMainLabel(languageId) == metadataLabel);

							if (matchingMetadata != null && !matchingMetadata.IsDeleted)
							{
								text = ReplaceMetadataMainLabelById(text, matchingMetadata, match);
								continue;
							}
						}

						var results = new List<MetadataInstance>();

						if (useFullTextSearch)
						{
							if (rights == null)
							{
								Logger.Warn("Rights not defined. Unable to use full text to find metadata.");
							}
							else
							{
								// The separator must have whitespace on both sides. With "/" the
								// label "Europe / France" splits into "Europe" and "France".
								var regexSeparator = @"\s" + separator + @"\s";

								var parts =
									System.Text.RegularExpressions.Regex.Split(metadataLabel, regexSeparator);

								var metadataIds = new List<long>();

								foreach (string part in parts)
								{
									results = _metadataInstanceFullTextSearchService.GetByContentForAutoComplete(part.Trim(),
										languageId ?? languageId.Value,
										rights, AutoCompleteOriginRequestEnum.ReferencedMetadataAutoComplete, _workflowAllowedStates.ToList()).ToList();

									// Each part's results are narrowed to ids found for the
									// previous parts, so the final list holds only instances that
									// matched every part.
									if (metadataIds.Any())
									{
										results = results.Where(m => metadataIds.Contains(m.Id.Value)).ToList();
									}

									metadataIds = results.Select(m => m.Id.Value).ToList();
								}
							}
						}
						else
						{
							// Without full-text search, the whole label is searched by name in the
							// Functional family, limited to the allowed workflow states.
							var functionalMetadataFamily = _metadataFamilyService.GetByName("Functional");

							results = _metadataInstanceSearchService
								.GetByName(metadataLabel, new MetadataRightFilter(new List<long>(), _workflowAllowedStates), null, functionalMetadataFamily)
								.ToList();
						}

						// A token is written only for exactly one result. Otherwise the caller's
						// deleted match is used, or, when there is none, the bracketed label stays
						// as typed.
						if (results.Count == 1)
						{
							text = ReplaceMetadataMainLabelById(text, results.FirstOrDefault(), match);
						}
						else
						{
							//No metadata was found using the main label. We use the referenced metadata instance
							text = ReplaceMetadataMainLabelById(text, matchingMetadata, match);

							if (results.Count == 0)
							{
								Logger.Debug("Metadata was not found in database with label " + metadataLabel);
							}
							else
							{
								Logger.Debug("More than one metadata found in database with the same name (" + metadataLabel + ")");
							}
						}
					}
				}

				// User tags are matched on the text after metadata replacement. A name is replaced
				// only when exactly one user is found; otherwise it is left as typed.
				var matchesUser = RegexUserTagClientValue.Matches(text);
				if (matchesUser.Count > 0)
				{
					foreach (Match match in matchesUser)
					{
						var fullname = match.Groups["fullName"].Value;

						fullname = Regex.Replace(fullname, "<.*?>", string.Empty);

						var results = _userSearchService.SearchByFullName(fullname, withLogin: false).ToList();

						if (results.Count == 1)
						{
							var referencedUser = "{{U:" + results.First().Id + "}}";

							text = text.Replace(match.Groups["referencedUser"].Value, referencedUser);
						}
						else
						{
							Logger.Debug("More than one user found to match : " + fullname);
						}
					}
				}
			}

			// The full check reparses the text as HTML, while the other branch only applies the
			// script regex and leaves the markup untouched.
			if (verifyIntegrityHtml)
				text = VerifyIntegrityHtmlAndRemoveScriptTag(text);
			else
				text = RemoveScriptTagsForValue(text);

			return text;
		}

		/// <summary>
		/// The whole bracketed text, brackets included, becomes the token; a null instance leaves
		/// the text unchanged.
		/// </summary>
		private static string ReplaceMetadataMainLabelById(string text, MetadataInstance matchingMetadata, Match match)
		{
			if (matchingMetadata != null)
			{
				var referencedMetadata = "{{M:" + matchingMetadata.Id + "}}";

				text = text.Replace(match.Groups["metadata"].Value, referencedMetadata);
			}

			return text;
		}

		public string RemoveScriptTagsForValue(string text)
		{
			return RegexRemoveScriptTags.Replace(text, "");
		}

		/// <summary>
		/// Parse errors are only logged. The output is the reserialized document, so it can differ
		/// from the input, for example by closing tags left open.
		/// </summary>
		private string VerifyIntegrityHtmlAndRemoveScriptTag(string text)
		{
			HtmlDocument doc = new HtmlDocument();
			doc.OptionAutoCloseOnEnd = true;
			doc.OptionFixNestedTags = true;

			doc.LoadHtml(text);

			if (doc.ParseErrors.Any())
			{
				foreach (var error in doc.ParseErrors)
				{
					Logger.Debug("Valid field value in error parsing html : " + error.Reason + " and value is : " + error.SourceText);
				}
			}

			// SelectNodes gives null when nothing matches, hence the check before the loop.
			var scriptNodes = doc.DocumentNode.SelectNodes("//script");

			if (scriptNodes != null)
			{
				for (int i = 0; i < scriptNodes.Count(); i++)
				{
					scriptNodes[i].Remove();
				}
			}

			return doc.DocumentNode.OuterHtml;
		}

		/// <summary>
		/// Yields the ids of M tokens whose metadata can be loaded, skipping other designations and
		/// unknown ids. As an iterator it runs the lookups only while the result is enumerated.
		/// </summary>
		public IEnumerable<long> GetMetadataIdsFromAutoCompleteTag(string tag)
		{
			if (!string.IsNullOrEmpty(tag))
			{
				var matches = RegexReplaceStoredValue.Matches(tag).Distinct();

				foreach (Match match in matches)
				{
					long metadataId;

					if (match.Groups["designation"].Value != "M")
					{
						Logger.Debug("Escaping regex match because it does not reference a metadata");
						continue;
					}
					metadataId = Convert.ToInt64(match.Groups["id"].Value);
					if (_metadataInstanceService.GetById(metadataId, true, false) == null)
					{
						Logger.Debug($"Metadata with id {metadataId} does not exist in database");
						continue;
					}

					yield return metadataId;
				}
			}
		}

		public string ParseClientInitialValue(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			// Longest names are replaced first. Otherwise "@CurrentDate" would consume the start
			// of "@CurrentDateTime" and leave "Time" behind its token.
			var fieldsDefinition = _fieldTagsDefinitionService.GetAll().OrderByDescending(e => e.InternalName.Length).ToList();

			//For all fields tags we can use
			foreach (var fieldDefinition in fieldsDefinition)
			{
				text = text.Replace("@" + fieldDefinition.InternalName, "{{I:" + fieldDefinition.Id + "}}");
			}
			return text;
		}
	}
}
