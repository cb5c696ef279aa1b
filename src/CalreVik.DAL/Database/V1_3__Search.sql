-- Full-text search, the list reads of the API and the data marketplace, the AI index counter and
-- the users of a role in a domain. Each routine takes the caller's JSON parameter and returns its
-- result set as a cursor.

-- Domain of an instance (value of its DomainId field), 0 when it has none.
CREATE OR REPLACE FUNCTION metadata."fn_DomainId"(p_metadata bigint)
RETURNS bigint LANGUAGE sql STABLE AS $f$
    SELECT COALESCE((
        SELECT CAST(fv."Value" AS bigint) FROM metadata."FieldValues" fv
        JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
        WHERE fv."MetadataId" = p_metadata AND f."InternalName" = 'DomainId' AND fv."DeleteTime" IS NULL
          AND fv."Value" ~ '^[0-9]+$'
        ORDER BY fv."FieldValueId" LIMIT 1), 0)
$f$;

-- Value of a named field of an instance, as an id (a value-list choice), NULL when absent.
CREATE OR REPLACE FUNCTION metadata."fn_FieldIdValue"(p_metadata bigint, p_field text)
RETURNS bigint LANGUAGE sql STABLE AS $f$
    SELECT CAST(fv."Value" AS bigint) FROM metadata."FieldValues" fv
    JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
    WHERE fv."MetadataId" = p_metadata AND f."InternalName" = p_field AND fv."DeleteTime" IS NULL
      AND fv."Value" ~ '^[0-9]+$'
    ORDER BY fv."FieldValueId" LIMIT 1
$f$;

-- Domains of a list of security filters [{"DomainId","RoleIds"}].
CREATE OR REPLACE FUNCTION metadata."fn_SecurityDomains"(p_filters jsonb)
RETURNS bigint[] LANGUAGE sql IMMUTABLE AS $f$
    SELECT COALESCE(array_agg(CAST(f ->> 'DomainId' AS bigint)), '{}')
    FROM jsonb_array_elements(CASE WHEN jsonb_typeof(p_filters) = 'array' THEN p_filters ELSE '[]' END) f
$f$;

-- Rows of the data marketplace readers for the given instances.
CREATE OR REPLACE FUNCTION metadata."fn_MarketplaceRows"(p_ids bigint[], p_language bigint, p_days int)
RETURNS TABLE("MetadataId" bigint, "MetadataTypeId" bigint, "MetadataCategoryId" bigint, "DomainId" bigint,
              "MetadataMainLabel" text, "StateId" bigint, "RankingId" bigint, "RankingOrder" int, "TechnologyId" bigint,
              "CreateDateInTool" timestamp, "UpdateDateInTool" timestamp, "NumberOfViews" int)
LANGUAGE sql STABLE AS $f$
    SELECT m."MetadataId", m."MetadataTypeId", mt."MetadataCategoryId", metadata."fn_DomainId"(m."MetadataId"),
           report."fn_MainLabel"(m."MetadataId", p_language), m."StateId",
           COALESCE(metadata."fn_FieldIdValue"(m."MetadataId", 'Ranking'), 0),
           COALESCE((SELECT c."DisplayOrder" FROM metadata."ValueListChoices" c
                     WHERE c."ValueListChoiceId" = metadata."fn_FieldIdValue"(m."MetadataId", 'Ranking')), 0),
           COALESCE(metadata."fn_FieldIdValue"(m."MetadataId", 'ToolTechnology'), 0),
           m."CreationTime", m."UpdateTime",
           CAST((SELECT count(*) FROM statistic."ActionTracking" a WHERE a."MetadataId" = m."MetadataId"
                 AND (p_days <= 0 OR a."CreationTime" >= localtimestamp - make_interval(days => p_days))) AS int)
    FROM metadata."Metadata" m
    JOIN metadata."MetadataTypes" mt ON mt."MetadataTypeId" = m."MetadataTypeId"
    WHERE m."MetadataId" = ANY(p_ids)
$f$;

-- {"FieldValueIds":[...]}: FullTextComputedValue of the given values (all unset ones when the list
-- is empty): the text without markup, a value-list choice as its name.
CREATE OR REPLACE FUNCTION metadata."proc_FieldValues_FullTextComputedValue_Column_Fill"("FieldValueIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_ids bigint[] := report."fn_JsonIds"(CAST("FieldValueIdsJson" AS jsonb) -> 'FieldValueIds');
BEGIN
    UPDATE metadata."FieldValues" fv
    SET "FullTextComputedValue" = CASE
            WHEN dt."InternalName" = 'PredefinedList' AND fv."Value" ~ '^[0-9]+$' THEN COALESCE(
                (SELECT COALESCE(report."fn_EntityLabel"('Entities.EntitiesValueListChoices', c."ValueListChoiceId", fv."LanguageId"), c."InternalName")
                 FROM metadata."ValueListChoices" c WHERE c."ValueListChoiceId" = CAST(fv."Value" AS bigint)), fv."Value")
            ELSE btrim(regexp_replace(regexp_replace(fv."Value", '<[^>]*>', ' ', 'g'), '\s+', ' ', 'g')) END
    FROM metadata."Fields" f, parameter."DataTypes" dt
    WHERE f."FieldId" = fv."FieldId" AND dt."DataTypeId" = f."DataTypeId"
      AND (CASE WHEN cardinality(v_ids) = 0 THEN fv."FullTextComputedValue" IS NULL ELSE fv."FieldValueId" = ANY(v_ids) END);
END
$f$;

-- FullTextSearchListParameters -> one row per matching field value with its instance:
-- SearchMode 0 and 105 (SearchResult) whole words, 1 word starts, 2 substrings, other modes (106
-- Suggestion among them) word starts; ExactPhrase 1
-- keeps the text as one phrase; Inclusive 1 (OR) or SearchMode 102 (Any) match any word, else all.
CREATE OR REPLACE FUNCTION metadata."proc_FullText_Search"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_text text := btrim(COALESCE(v_json ->> 'SearchString', ''));
    v_language bigint := CAST(v_json ->> 'LanguageId' AS bigint);
    v_mode int := COALESCE(CAST(v_json ->> 'SearchMode' AS int), 99);
    v_exact int := COALESCE(CAST(v_json ->> 'ExactPhrase' AS int), 0);
    v_inclusive int := COALESCE(CAST(v_json ->> 'Inclusive' AS int), 99);
    v_any boolean;
    v_words text[];
    v_patterns text[];
    v_domains bigint[] := metadata."fn_SecurityDomains"(v_json -> 'SecurityFilter');
    v_types jsonb := CASE WHEN jsonb_typeof(v_json -> 'MetadataTypeFilter') = 'array' THEN v_json -> 'MetadataTypeFilter' ELSE '[]' END;
    v_metadata bigint[] := report."fn_JsonIds"(v_json -> 'MetadataFilter');
    v_states bigint[];
    v_marketplace boolean := COALESCE(CAST(v_json ->> 'IsDataMarketplaceSearch' AS boolean), false);
    v_days int := COALESCE(CAST(v_json ->> 'NumberOfHistoryDay' AS int), 0);
    c refcursor := 'proc_FullText_Search';
BEGIN
    v_any := v_inclusive = 1 OR v_mode = 102;
    v_words := CASE WHEN v_exact = 1 THEN ARRAY[v_text] ELSE regexp_split_to_array(v_text, '\s+') END;
    SELECT array_agg(CASE WHEN v_mode IN (0, 105) THEN '\m' || w || '\M'
               WHEN v_mode = 2 THEN w
               ELSE '\m' || w END)
    INTO v_patterns
    FROM (SELECT regexp_replace(x, '([.^$*+?()\[\]{}|\\])', '\\\1', 'g') AS w FROM unnest(v_words) x WHERE x <> '') t;
    IF jsonb_typeof(v_json -> 'WorkflowFilter') = 'array' AND jsonb_array_length(v_json -> 'WorkflowFilter') > 0 THEN
        SELECT COALESCE(array_agg(CAST(s AS bigint)), '{}') INTO v_states
        FROM jsonb_array_elements(v_json -> 'WorkflowFilter') w, jsonb_array_elements_text(w -> 'StateIds') s;
    END IF;

    OPEN c FOR
    WITH hits AS (
        SELECT fv."FieldValueId", fv."FieldId", fv."LanguageId", fv."MetadataId",
               COALESCE(fv."FullTextComputedValue", fv."Value") AS "FullTextComputedValue",
               f."FieldCategoryId", f."InternalName"
        FROM metadata."FieldValues" fv
        JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
        JOIN parameter."DataTypes" dt ON dt."DataTypeId" = f."DataTypeId"
        JOIN metadata."Metadata" m ON m."MetadataId" = fv."MetadataId"
        JOIN metadata."MetadataTypes" mt ON mt."MetadataTypeId" = m."MetadataTypeId"
        WHERE fv."DeleteTime" IS NULL AND m."DeleteTime" IS NULL AND f."DeleteTime" IS NULL
          AND dt."InternalName" IN ('String', 'MultilineText', 'RichMultilineText', 'FileAttachment', 'Url', 'PredefinedList')
          AND (fv."LanguageId" IS NULL OR fv."LanguageId" = v_language)
          AND (jsonb_array_length(v_types) = 0 OR EXISTS (
                SELECT 1 FROM jsonb_array_elements(v_types) t
                WHERE CAST(t ->> 'MetadataTypeId' AS bigint) = m."MetadataTypeId"
                  AND (COALESCE(jsonb_array_length(t -> 'FieldIds'), 0) = 0 OR f."FieldId" = ANY(report."fn_JsonIds"(t -> 'FieldIds')))))
          AND (cardinality(v_metadata) = 0 OR m."MetadataId" = ANY(v_metadata))
          AND (v_states IS NULL OR m."StateId" IS NULL OR m."StateId" = ANY(v_states))
          AND (NOT v_marketplace OR mt."UsedForDataMarketplace")
          AND metadata."fn_DomainId"(m."MetadataId") = ANY(v_domains)
          AND v_patterns IS NOT NULL
          AND CASE WHEN v_any
                   THEN COALESCE(fv."FullTextComputedValue", fv."Value") ~* ANY(v_patterns)
                   ELSE COALESCE(fv."FullTextComputedValue", fv."Value") ~* ALL(v_patterns) END
    )
    SELECT h."MetadataId", m."MetadataTypeId", mt."MetadataCategoryId", mt."PictureKey",
           metadata."fn_DomainId"(h."MetadataId") AS "DomainId",
           report."fn_MainLabel"(h."MetadataId", v_language) AS "MetadataMainLabel",
           report."fn_MainLabel"(h."MetadataId", v_language) AS "MetadataName",
           st."WorkflowId", wf."InternalName" AS "WorkflowInternalName",
           m."StateId", st."InternalName" AS "StateInternalName",
           h."FieldValueId", h."FieldId", h."FieldCategoryId", h."InternalName", h."LanguageId" AS "languageId",
           h."FullTextComputedValue",
           mp."RankingId", mp."RankingOrder", mp."TechnologyId", mp."CreateDateInTool", mp."UpdateDateInTool", mp."NumberOfViews"
    FROM hits h
    JOIN metadata."Metadata" m ON m."MetadataId" = h."MetadataId"
    JOIN metadata."MetadataTypes" mt ON mt."MetadataTypeId" = m."MetadataTypeId"
    LEFT JOIN workflow."States" st ON st."StateId" = m."StateId"
    LEFT JOIN workflow."Workflows" wf ON wf."WorkflowId" = st."WorkflowId"
    LEFT JOIN LATERAL metadata."fn_MarketplaceRows"(ARRAY[h."MetadataId"], v_language, v_days) mp ON v_marketplace
    ORDER BY h."MetadataId", h."FieldValueId";
    RETURN NEXT c;
END
$f$;

-- MetadataInstanceListForApiParameters {"MetadataTypeId","DomainIds","StateIds","Skip","Take"} ->
-- one page of the type's live instances in those domains (and states when given).
CREATE OR REPLACE FUNCTION metadata."proc_get_instance_for_api"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_type bigint := CAST(v_json ->> 'MetadataTypeId' AS bigint);
    v_domains bigint[] := report."fn_JsonIds"(v_json -> 'DomainIds');
    v_states bigint[] := report."fn_JsonIds"(v_json -> 'StateIds');
    v_skip int := COALESCE(CAST(v_json ->> 'Skip' AS int), 0);
    v_take int := COALESCE(CAST(v_json ->> 'Take' AS int), 0);
    c refcursor := 'proc_get_instance_for_api';
BEGIN
    OPEN c FOR
    SELECT t."MetadataId", t."DomainId", count(*) OVER () AS "TotalRows_Internal"
    FROM (SELECT m."MetadataId", metadata."fn_DomainId"(m."MetadataId") AS "DomainId", m."StateId"
          FROM metadata."Metadata" m WHERE m."MetadataTypeId" = v_type AND m."DeleteTime" IS NULL) t
    WHERE t."DomainId" = ANY(v_domains)
      AND (cardinality(v_states) = 0 OR t."StateId" = ANY(v_states))
    ORDER BY t."MetadataId"
    OFFSET v_skip LIMIT CASE WHEN v_take > 0 THEN v_take END;
    RETURN NEXT c;
END
$f$;

-- FilteredDataMarketplaceParameter {"LanguageId","MetadataTypeId","TechnologyId","RankingId",
-- "SecurityFilters","StateIds","NumberOfHistoryDay"} -> the marketplace instances that match.
CREATE OR REPLACE FUNCTION metadata."proc_get_filtered_instance_for_datamarketplace"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_language bigint := CAST(v_json ->> 'LanguageId' AS bigint);
    v_type bigint := CAST(v_json ->> 'MetadataTypeId' AS bigint);
    v_technology bigint := CAST(v_json ->> 'TechnologyId' AS bigint);
    v_ranking bigint := CAST(v_json ->> 'RankingId' AS bigint);
    v_domains bigint[] := metadata."fn_SecurityDomains"(v_json -> 'SecurityFilters');
    v_states bigint[] := report."fn_JsonIds"(v_json -> 'StateIds');
    v_days int := COALESCE(CAST(v_json ->> 'NumberOfHistoryDay' AS int), 0);
    v_ids bigint[];
    c refcursor := 'proc_get_filtered_instance_for_datamarketplace';
BEGIN
    SELECT COALESCE(array_agg(m."MetadataId"), '{}') INTO v_ids
    FROM metadata."Metadata" m JOIN metadata."MetadataTypes" mt ON mt."MetadataTypeId" = m."MetadataTypeId"
    WHERE m."DeleteTime" IS NULL AND mt."UsedForDataMarketplace"
      AND (v_type IS NULL OR m."MetadataTypeId" = v_type)
      AND (cardinality(v_states) = 0 OR m."StateId" IS NULL OR m."StateId" = ANY(v_states));
    OPEN c FOR
    SELECT r.* FROM metadata."fn_MarketplaceRows"(v_ids, v_language, v_days) r
    WHERE r."DomainId" = ANY(v_domains)
      AND (v_technology IS NULL OR r."TechnologyId" = v_technology)
      AND (v_ranking IS NULL OR r."RankingId" = v_ranking)
    ORDER BY r."RankingOrder" DESC, r."NumberOfViews" DESC, r."MetadataId";
    RETURN NEXT c;
END
$f$;

-- No parameter -> TotalFieldValues (live values of the types used for AI search, of the data types
-- the AI index takes, with a text: those the indexer sends) and IndexedFieldValues (those already
-- indexed), as int.
CREATE OR REPLACE FUNCTION metadata."proc_get_indexed_fieldvalues_counter"()
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    c refcursor := 'proc_get_indexed_fieldvalues_counter';
BEGIN
    OPEN c FOR
    SELECT CAST(count(*) AS int) AS "TotalFieldValues",
           CAST(count(*) FILTER (WHERE fv."IsIndexed") AS int) AS "IndexedFieldValues"
    FROM metadata."FieldValues" fv
    JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
    JOIN parameter."DataTypes" dt ON dt."DataTypeId" = f."DataTypeId"
    JOIN metadata."Metadata" m ON m."MetadataId" = fv."MetadataId"
    JOIN metadata."MetadataTypes" mt ON mt."MetadataTypeId" = m."MetadataTypeId"
    WHERE fv."DeleteTime" IS NULL AND m."DeleteTime" IS NULL AND mt."UsedForAiSearch"
      AND fv."FullTextComputedValue" <> ''
      AND dt."InternalName" IN ('String', 'MultilineText', 'RichMultilineText', 'FileAttachment');
    RETURN NEXT c;
END
$f$;

-- {"RoleId","DomainId"} -> UserId of every user holding the role in the domain, directly or
-- through a user group (groups nested in a group holding it included).
CREATE OR REPLACE FUNCTION security."proc_GetUsersForRoleAndDomain"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_role bigint := CAST(v_json ->> 'RoleId' AS bigint);
    v_domain bigint := CAST(v_json ->> 'DomainId' AS bigint);
    c refcursor := 'proc_GetUsersForRoleAndDomain';
BEGIN
    OPEN c FOR
    WITH RECURSIVE groups AS (
        SELECT gr."UserGroupId" FROM security."UserGroupRoles" gr
        WHERE gr."RoleId" = v_role AND gr."DomainId" = v_domain
        UNION
        SELECT gg."ChildUserGroupId" FROM security."UserGroupInUserGroups" gg JOIN groups g ON g."UserGroupId" = gg."ParentUserGroupId"
    )
    SELECT ur."UserId" FROM security."UserRoles" ur WHERE ur."RoleId" = v_role AND ur."DomainId" = v_domain
    UNION
    SELECT ug."UserId" FROM security."UserInUserGroups" ug JOIN groups g ON g."UserGroupId" = ug."UserGroupId"
    ORDER BY 1;
    RETURN NEXT c;
END
$f$;

-- MetadataInstanceListForStatisticsParameters {"MetadataTypeId","LanguageId","DomainIds":[...],"Skip",
-- "Take","Where","OrderBy","RequestMode"} -> the type's list (as report."proc_get_instance_meta"
-- gives it) among the instances of the given domains.
CREATE OR REPLACE FUNCTION metadata."proc_get_instance_for_statistics"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE sql AS $f$
    SELECT report."proc_get_instance_meta"(CAST(jsonb_set(CAST("Parameters" AS jsonb), '{SecurityFilters}',
        (SELECT COALESCE(jsonb_agg(jsonb_build_object('DomainId', d)), '[]')
         FROM jsonb_array_elements(CASE WHEN jsonb_typeof(CAST("Parameters" AS jsonb) -> 'DomainIds') = 'array'
                                        THEN CAST("Parameters" AS jsonb) -> 'DomainIds' ELSE '[]' END) d)) AS text))
$f$;
