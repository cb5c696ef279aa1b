-- The two translation views read by the context (View_TranslationsEntities, View_TranslationsUI):
-- one row per translation label, entities keyed by ElementId, keyed elements (UI) by ElementStringKey.

CREATE OR REPLACE VIEW parameter."View_TranslationsEntities" AS
SELECT l."TranslationLabelId" AS "RowID",
       g."TranslationGroupKey",
       i."ElementId",
       CAST(g."TranslationGroupKey" || '.' || COALESCE(CAST(i."ElementId" AS varchar), '') AS varchar(160)) AS "TranslationPath",
       l."MainLabel",
       l."LongLabel",
       l."Description",
       l."Tooltip",
       lang."EnglishName" AS "Language name",
       lang."DisplayOrder" AS "Language order"
FROM parameter."TranslationLabels" l
JOIN parameter."TranslationItems" i ON i."TranslationItemId" = l."TranslationItemId"
JOIN parameter."TranslationGroups" g ON g."TranslationGroupId" = i."TranslationGroupId"
JOIN parameter."TranslationTypes" t ON t."TranslationTypeId" = g."TranslationTypeId"
JOIN parameter."Languages" lang ON lang."LanguageId" = l."LanguageId"
WHERE t."InternalName" = 'Entities';

CREATE OR REPLACE VIEW parameter."View_TranslationsUI" AS
SELECT l."TranslationLabelId" AS "RowID",
       g."TranslationGroupKey",
       i."ElementStringKey",
       CAST(g."TranslationGroupKey" || '.' || COALESCE(i."ElementStringKey", '') AS varchar(160)) AS "TranslationPath",
       l."MainLabel",
       l."LongLabel",
       l."Description",
       l."Tooltip",
       lang."EnglishName" AS "Language name",
       lang."DisplayOrder" AS "Language order",
       CAST('Name="' || COALESCE(i."ElementStringKey", '') || '"' AS varchar(1006)) AS "DataAnnotationParameters",
       CAST('data-translation-key="' || g."TranslationGroupKey" || '.' || COALESCE(i."ElementStringKey", '') || '"' AS varchar(1037)) AS "TagHelper"
FROM parameter."TranslationLabels" l
JOIN parameter."TranslationItems" i ON i."TranslationItemId" = l."TranslationItemId"
JOIN parameter."TranslationGroups" g ON g."TranslationGroupId" = i."TranslationGroupId"
JOIN parameter."TranslationTypes" t ON t."TranslationTypeId" = g."TranslationTypeId"
JOIN parameter."Languages" lang ON lang."LanguageId" = l."LanguageId"
WHERE t."InternalName" = 'KeyedElements';
