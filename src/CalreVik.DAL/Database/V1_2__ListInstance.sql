-- The per-metadata-type list tables (report."ListInstance_<MetadataTypeId>") and the routines that
-- create, keep and read them. One row per metadata instance and language; the fixed columns carry
-- the names the readers use (MetadataInstanceListColumnHeaderKeys), then one text column per field
-- of the type, named by the field's InternalName. Each routine takes the caller's JSON parameter.

CREATE SCHEMA IF NOT EXISTS report;

-- Label of an entity translation (group key, element id) in a language.
CREATE OR REPLACE FUNCTION report."fn_EntityLabel"(p_group text, p_element bigint, p_language bigint)
RETURNS text LANGUAGE sql STABLE AS $f$
    SELECT l."MainLabel"
    FROM parameter."TranslationLabels" l
    JOIN parameter."TranslationItems" i ON i."TranslationItemId" = l."TranslationItemId"
    JOIN parameter."TranslationGroups" g ON g."TranslationGroupId" = i."TranslationGroupId"
    WHERE g."TranslationGroupKey" = p_group AND i."ElementId" = p_element AND l."LanguageId" = p_language
    LIMIT 1
$f$;

-- Main label of a metadata instance in a language.
CREATE OR REPLACE FUNCTION report."fn_MainLabel"(p_metadata bigint, p_language bigint)
RETURNS text LANGUAGE sql STABLE AS $f$
    SELECT fv."Value"
    FROM metadata."FieldValues" fv
    JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
    WHERE fv."MetadataId" = p_metadata AND f."IsMainLabel" AND fv."DeleteTime" IS NULL
      AND (NOT f."IsTranslated" OR fv."LanguageId" = p_language OR fv."LanguageId" IS NULL)
    ORDER BY (fv."LanguageId" = p_language) DESC NULLS LAST, fv."FieldValueId"
    LIMIT 1
$f$;

-- Displayed value of one field of one instance in a language: the live values joined by ", ";
-- a predefined list shows the labels of its choices (stored as their ids, "[3;7]"), a reference field the
-- referenced instance's main label.
CREATE OR REPLACE FUNCTION report."fn_FieldValue"(p_metadata bigint, p_field bigint, p_language bigint)
RETURNS text LANGUAGE sql STABLE AS $f$
    SELECT string_agg(
             CASE dt."InternalName"
               WHEN 'PredefinedList' THEN COALESCE(
                    (SELECT string_agg(COALESCE(report."fn_EntityLabel"('Entities.EntitiesValueListChoices', c."ValueListChoiceId", p_language), c."InternalName"), ', ' ORDER BY c."DisplayOrder", c."ValueListChoiceId")
                     FROM metadata."ValueListChoices" c
                     WHERE c."ValueListChoiceId" = ANY (CASE WHEN fv."Value" ~ '^\[?[0-9]+(;[0-9]+)*\]?$' THEN CAST(string_to_array(btrim(fv."Value", '[]'), ';') AS bigint[]) END)), fv."Value")
               WHEN 'ReferenceField' THEN COALESCE(
                    CASE WHEN fv."Value" ~ '^[0-9]+$' THEN report."fn_MainLabel"(CAST(fv."Value" AS bigint), p_language) END, fv."Value")
               ELSE fv."Value" END,
             ', ' ORDER BY fv."FieldValueId")
    FROM metadata."FieldValues" fv
    JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
    JOIN parameter."DataTypes" dt ON dt."DataTypeId" = f."DataTypeId"
    WHERE fv."MetadataId" = p_metadata AND fv."FieldId" = p_field AND fv."DeleteTime" IS NULL
      AND (NOT f."IsTranslated" OR fv."LanguageId" = p_language OR fv."LanguageId" IS NULL)
$f$;

-- Fields that have a column in the list table of a type.
CREATE OR REPLACE FUNCTION report."fn_ListInstance_Fields"(p_type bigint)
RETURNS TABLE("FieldId" bigint, "InternalName" text) LANGUAGE sql STABLE AS $f$
    SELECT f."FieldId", CAST(f."InternalName" AS text)
    FROM metadata."Fields" f
    WHERE f."MetadataTypeId" = p_type AND f."DeleteTime" IS NULL
      AND f."InternalName" NOT IN ('MetadataId', 'LanguageId', 'TotalRows_Internal')
      AND f."InternalName" NOT LIKE '%\_Internal'
    ORDER BY f."DisplayOrder" NULLS LAST, f."FieldId"
$f$;

-- Rows of a type's list table: all instances (p_ids NULL) or the given ones. Creates the table
-- first when it does not exist.
CREATE OR REPLACE FUNCTION report."fn_ListInstance_RefreshRows"(p_type bigint, p_ids bigint[])
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_table text := 'ListInstance_' || p_type;
    v_fields bigint[];
    v_cols text := '';
    v_vals text := '';
    r record;
    i int := 0;
BEGIN
    IF to_regclass(format('report.%I', v_table)) IS NULL THEN
        PERFORM report."fn_ListInstance_Create"(p_type);
        RETURN;
    END IF;
    FOR r IN SELECT * FROM report."fn_ListInstance_Fields"(p_type) LOOP
        i := i + 1;
        v_fields := v_fields || r."FieldId";
        v_cols := v_cols || format(', %I', r."InternalName");
        v_vals := v_vals || format(', report."fn_FieldValue"(m."MetadataId", $2[%s], lg."LanguageId")', i);
        EXECUTE format('ALTER TABLE report.%I ADD COLUMN IF NOT EXISTS %I text', v_table, r."InternalName");
    END LOOP;
    EXECUTE format('DELETE FROM report.%I WHERE $1 IS NULL OR "MetadataId" = ANY($1)', v_table) USING p_ids;
    EXECUTE format($q$
        INSERT INTO report.%I ("MetadataId", "LanguageId", "StateId_Internal", "StateLabel_Internal", "StateColor_Internal",
            "EventTriggerId_Internal", "CreationUserFullName_Internal", "CreationTime_Internal",
            "UpdateUserFullName_Internal", "UpdateTime_Internal"%s)
        SELECT m."MetadataId", lg."LanguageId", m."StateId",
               COALESCE(report."fn_EntityLabel"('Entities.WorkflowStates', st."StateId", lg."LanguageId"), st."InternalName"),
               st."DisplayColor", m."EventTriggerId",
               NULLIF(concat_ws(' ', cu."FirstName", cu."LastName"), ''), m."CreationTime",
               NULLIF(concat_ws(' ', uu."FirstName", uu."LastName"), ''), m."UpdateTime"%s
        FROM metadata."Metadata" m
        CROSS JOIN parameter."Languages" lg
        LEFT JOIN workflow."States" st ON st."StateId" = m."StateId"
        LEFT JOIN security."Users" cu ON cu."UserId" = m."CreationUserId"
        LEFT JOIN security."Users" uu ON uu."UserId" = m."UpdateUserId"
        WHERE m."MetadataTypeId" = $1 AND m."DeleteTime" IS NULL AND ($3 IS NULL OR m."MetadataId" = ANY($3))
        $q$, v_table, v_cols, v_vals) USING p_type, v_fields, p_ids;
END
$f$;

-- (Re)creates a type's list table with its current fields and fills it. Lists of the same type read at once (the
-- dashboard's statistics and chart) would create it together: one creation at a time.
CREATE OR REPLACE FUNCTION report."fn_ListInstance_Create"(p_type bigint)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_table text := 'ListInstance_' || p_type;
BEGIN
    PERFORM pg_advisory_xact_lock(p_type);
    EXECUTE format('DROP TABLE IF EXISTS report.%I', v_table);
    EXECUTE format($q$
        CREATE TABLE report.%I (
            "MetadataId" bigint NOT NULL,
            "LanguageId" bigint NOT NULL,
            "StateId_Internal" bigint,
            "StateLabel_Internal" text,
            "StateColor_Internal" text,
            "EventTriggerId_Internal" bigint,
            "CreationUserFullName_Internal" text,
            "CreationTime_Internal" timestamp,
            "UpdateUserFullName_Internal" text,
            "UpdateTime_Internal" timestamp,
            PRIMARY KEY ("MetadataId", "LanguageId"))
        $q$, v_table);
    PERFORM report."fn_ListInstance_RefreshRows"(p_type, NULL);
END
$f$;

-- Types named in a JSON array of ids; an empty or missing array means every type with a list table.
CREATE OR REPLACE FUNCTION report."fn_ListInstance_Types"(p_ids jsonb)
RETURNS SETOF bigint LANGUAGE sql STABLE AS $f$
    SELECT CAST(x AS bigint) FROM jsonb_array_elements_text(p_ids) x
    WHERE jsonb_typeof(p_ids) = 'array' AND jsonb_array_length(p_ids) > 0
    UNION
    SELECT CAST(substr(c.relname, 14) AS bigint) FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE n.nspname = 'report' AND c.relkind = 'r' AND c.relname ~ '^ListInstance_[0-9]+$'
      AND (p_ids IS NULL OR jsonb_typeof(p_ids) <> 'array' OR jsonb_array_length(p_ids) = 0)
$f$;

CREATE OR REPLACE FUNCTION report."fn_JsonIds"(p_ids jsonb)
RETURNS bigint[] LANGUAGE sql IMMUTABLE AS $f$
    SELECT COALESCE(array_agg(CAST(x AS bigint)), '{}') FROM jsonb_array_elements_text(
        CASE WHEN jsonb_typeof(p_ids) = 'array' THEN p_ids ELSE '[]' END) x
$f$;

-- Refreshes the rows of the given instances in their types' tables.
CREATE OR REPLACE FUNCTION report."fn_ListInstance_RefreshMetadata"(p_ids bigint[])
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    t bigint;
BEGIN
    FOR t IN SELECT DISTINCT "MetadataTypeId" FROM metadata."Metadata" WHERE "MetadataId" = ANY(p_ids) LOOP
        PERFORM report."fn_ListInstance_RefreshRows"(t, p_ids);
    END LOOP;
END
$f$;

-- Types of the given fields.
CREATE OR REPLACE FUNCTION report."fn_FieldTypes"(p_ids bigint[])
RETURNS SETOF bigint LANGUAGE sql STABLE AS $f$
    SELECT DISTINCT "MetadataTypeId" FROM metadata."Fields" WHERE "FieldId" = ANY(p_ids) AND "MetadataTypeId" IS NOT NULL
$f$;

-- {"MetadataTypeIds":[...]}
CREATE OR REPLACE FUNCTION report."proc_CreateOrReplace_ListInstance_Batch"("MetadataTypeIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT report."fn_ListInstance_Types"(CAST("MetadataTypeIdsJson" AS jsonb) -> 'MetadataTypeIds') LOOP
        PERFORM report."fn_ListInstance_Create"(t);
    END LOOP;
END
$f$;

-- {"MetadataTypeIds":[...]}
CREATE OR REPLACE FUNCTION report."proc_Drop_ListInstance_Batch"("MetadataTypeIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT unnest(report."fn_JsonIds"(CAST("MetadataTypeIdsJson" AS jsonb) -> 'MetadataTypeIds')) LOOP
        EXECUTE format('DROP TABLE IF EXISTS report.%I', 'ListInstance_' || t);
    END LOOP;
END
$f$;

-- {"MetadataTypeIds":[...]}: states and event triggers of every row of the types.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Update_Metadata_States"("MetadataTypeIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT report."fn_ListInstance_Types"(CAST("MetadataTypeIdsJson" AS jsonb) -> 'MetadataTypeIds') LOOP
        PERFORM report."fn_ListInstance_RefreshRows"(t, NULL);
    END LOOP;
END
$f$;

-- {"MetadataIds":[...]}: rows of instances whose values changed (deleted instances leave the table).
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Change_FieldValues"("MetadataIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_ids bigint[] := report."fn_JsonIds"(CAST("MetadataIdsJson" AS jsonb) -> 'MetadataIds');
    t bigint;
BEGIN
    FOR t IN SELECT report."fn_ListInstance_Types"(NULL) LOOP
        EXECUTE format('DELETE FROM report.%I WHERE "MetadataId" = ANY($1)', 'ListInstance_' || t) USING v_ids;
    END LOOP;
    PERFORM report."fn_ListInstance_RefreshMetadata"(v_ids);
END
$f$;

-- {"FieldIds":[...]}: new fields get their column, filled.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Insert_Fields"("FieldIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT report."fn_FieldTypes"(report."fn_JsonIds"(CAST("FieldIdsJson" AS jsonb) -> 'FieldIds')) LOOP
        PERFORM report."fn_ListInstance_RefreshRows"(t, NULL);
    END LOOP;
END
$f$;

-- {"FieldIds":[...]}: values follow the fields' new translatability.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Update_Fields_Translatability"("FieldIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
BEGIN
    PERFORM report."proc_ListInstance_Insert_Fields"("FieldIdsJson");
END
$f$;

-- {"FieldIds":[...]}: the fields' columns leave their types' tables.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Delete_Fields"("FieldIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE r record;
BEGIN
    FOR r IN SELECT f."MetadataTypeId", f."InternalName" FROM metadata."Fields" f
             WHERE f."FieldId" = ANY(report."fn_JsonIds"(CAST("FieldIdsJson" AS jsonb) -> 'FieldIds')) AND f."MetadataTypeId" IS NOT NULL LOOP
        IF to_regclass(format('report.%I', 'ListInstance_' || r."MetadataTypeId")) IS NOT NULL
           AND r."InternalName" NOT IN ('MetadataId', 'LanguageId') AND r."InternalName" NOT LIKE '%\_Internal' THEN
            EXECUTE format('ALTER TABLE report.%I DROP COLUMN IF EXISTS %I', 'ListInstance_' || r."MetadataTypeId", r."InternalName");
        END IF;
    END LOOP;
END
$f$;

-- {"FieldIds":[...]}: reference columns pointing at fields whose translatability changed.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Delete_ReferenceFields_After_Updating_Translability"("FieldIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT DISTINCT f."MetadataTypeId" FROM metadata."Fields" f
             JOIN parameter."DataTypes" dt ON dt."DataTypeId" = f."DataTypeId"
             WHERE dt."InternalName" = 'ReferenceField' AND f."DeleteTime" IS NULL AND f."MetadataTypeId" IS NOT NULL LOOP
        PERFORM report."fn_ListInstance_RefreshRows"(t, NULL);
    END LOOP;
END
$f$;

-- {"MetadataTypeIds":[...],"LanguageIds":[...]}: rows for every language.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Add_Languages"("InputIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE t bigint;
BEGIN
    FOR t IN SELECT report."fn_ListInstance_Types"(CAST("InputIdsJson" AS jsonb) -> 'MetadataTypeIds') LOOP
        PERFORM report."fn_ListInstance_RefreshRows"(t, NULL);
    END LOOP;
END
$f$;

-- {"MetadataTypeIds":[...],"LanguageIds":[...]}: rows of the given languages leave the tables.
CREATE OR REPLACE FUNCTION report."proc_ListInstance_Delete_Languages"("InputIdsJson" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("InputIdsJson" AS jsonb);
    v_languages bigint[] := report."fn_JsonIds"(v_json -> 'LanguageIds');
    t bigint;
BEGIN
    FOR t IN SELECT report."fn_ListInstance_Types"(v_json -> 'MetadataTypeIds') LOOP
        IF to_regclass(format('report.%I', 'ListInstance_' || t)) IS NOT NULL THEN
            EXECUTE format('DELETE FROM report.%I WHERE "LanguageId" = ANY($1)', 'ListInstance_' || t) USING v_languages;
        END IF;
    END LOOP;
END
$f$;

-- {"MetadataIds":[...],"FieldIds":[...],"MetadataTypeIds":[...]}: the rows of instances that
-- reference the given instances (through reference fields) show their current labels.
CREATE OR REPLACE FUNCTION report."proc_Update_ReferenceField_Columns"("Parameters" text)
RETURNS void LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_ids bigint[] := report."fn_JsonIds"(v_json -> 'MetadataIds');
    v_fields bigint[] := report."fn_JsonIds"(v_json -> 'FieldIds');
    v_types bigint[] := report."fn_JsonIds"(v_json -> 'MetadataTypeIds');
    v_referencing bigint[];
BEGIN
    SELECT array_agg(DISTINCT fv."MetadataId") INTO v_referencing
    FROM metadata."FieldValues" fv
    JOIN metadata."Fields" f ON f."FieldId" = fv."FieldId"
    JOIN parameter."DataTypes" dt ON dt."DataTypeId" = f."DataTypeId"
    JOIN metadata."Metadata" m ON m."MetadataId" = fv."MetadataId"
    WHERE dt."InternalName" = 'ReferenceField' AND fv."DeleteTime" IS NULL AND fv."Value" ~ '^[0-9]+$'
      AND CAST(fv."Value" AS bigint) = ANY(v_ids)
      AND (cardinality(v_fields) = 0 OR f."FieldId" = ANY(v_fields))
      AND (cardinality(v_types) = 0 OR m."MetadataTypeId" = ANY(v_types));
    PERFORM report."fn_ListInstance_RefreshMetadata"(COALESCE(v_referencing, '{}') || v_ids);
END
$f$;

-- {"MetadataIds":[...],"FieldIds":[...]}
CREATE OR REPLACE FUNCTION report."proc_Reset_ReferenceField_Columns"("Parameters" text)
RETURNS void LANGUAGE plpgsql AS $f$
BEGIN
    PERFORM report."proc_Update_ReferenceField_Columns"("Parameters");
END
$f$;

-- A filter or sort clause written for SQL Server ([Column] LIKE '...') made to run on PostgreSQL:
-- bracketed and known bare column names are quoted, LIKE compares text case-insensitively.
-- String literals are kept as they are.
CREATE OR REPLACE FUNCTION report."fn_TranslateClause"(p_clause text, p_columns text[])
RETURNS text LANGUAGE plpgsql IMMUTABLE AS $f$
DECLARE
    v_out text := '';
    v_part text;
    c text;
BEGIN
    IF p_clause IS NULL THEN RETURN ''; END IF;
    FOR v_part IN SELECT (regexp_matches(p_clause, $r$'(?:[^']|'')*'|[^']+$r$, 'g'))[1] LOOP
        IF left(v_part, 1) <> '''' THEN
            v_part := regexp_replace(v_part, '\[((?:[^\]]|\]\])+)\]', '"\1"', 'g');
            v_part := replace(v_part, ']]', ']');
            FOREACH c IN ARRAY p_columns LOOP
                v_part := regexp_replace(v_part, '(?<![\w"])' || regexp_replace(c, '([.^$*+?()\[\]{}|\\])', '\\\1', 'g') || '(?![\w"])',
                                         replace('"' || c || '"', '\', '\\'), 'g');
            END LOOP;
            v_part := regexp_replace(v_part, '("(?:[^"]|"")+")(\s+)(NOT\s+)?LIKE\M', '\1::text\2\3ILIKE', 'gi');
        END IF;
        v_out := v_out || v_part;
    END LOOP;
    RETURN v_out;
END
$f$;

-- {"MetadataTypeId","LanguageId","SecurityFilters":[{"DomainId","RoleIds"}],"Skip","Take",
--  "Where","OrderBy","RequestMode"} -> one page of the type's list in the language, among the
-- instances of the filters' domains, with TotalRows_Internal. RequestMode 1 keeps only the
-- internal columns, 2 returns only the count.
CREATE OR REPLACE FUNCTION report."proc_get_instance_meta"("InputIdsJson" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("InputIdsJson" AS jsonb);
    v_type bigint := CAST(v_json ->> 'MetadataTypeId' AS bigint);
    v_language bigint := CAST(v_json ->> 'LanguageId' AS bigint);
    v_skip int := COALESCE(CAST(v_json ->> 'Skip' AS int), 0);
    v_take int := COALESCE(CAST(v_json ->> 'Take' AS int), 0);
    v_mode int := COALESCE(CAST(v_json ->> 'RequestMode' AS int), 0);
    v_table text := 'ListInstance_' || v_type;
    v_domains text[];
    v_columns text[];
    v_fixed text[] := ARRAY['MetadataId', 'DomainId', 'StateId_Internal', 'StateLabel_Internal', 'StateColor_Internal',
        'EventTriggerId_Internal', 'CreationUserFullName_Internal', 'CreationTime_Internal',
        'UpdateUserFullName_Internal', 'UpdateTime_Internal'];
    v_select text;
    v_where text;
    v_order text;
    v_page text := '';
    c refcursor := 'proc_get_instance_meta';
BEGIN
    IF to_regclass(format('report.%I', v_table)) IS NULL THEN
        PERFORM report."fn_ListInstance_Create"(v_type);
    END IF;
    SELECT array_agg(CAST(f ->> 'DomainId' AS text)) INTO v_domains
    FROM jsonb_array_elements(COALESCE(v_json -> 'SecurityFilters', '[]')) f;
    SELECT array_agg(a.attname ORDER BY a.attnum) INTO v_columns
    FROM pg_attribute a WHERE a.attrelid = to_regclass(format('report.%I', v_table)) AND a.attnum > 0 AND NOT a.attisdropped
      AND a.attname <> 'LanguageId';
    IF v_mode = 1 THEN
        SELECT array_agg(x) INTO v_columns FROM unnest(v_columns) x WHERE x = ANY(v_fixed);
    END IF;
    SELECT string_agg(format('%I', x), ', ') INTO v_select FROM unnest(v_columns) x;
    -- LastActionTime_Calculated (the last update, else the creation) can be filtered and sorted on
    v_where := report."fn_TranslateClause"(COALESCE(v_json ->> 'Where', ''), array_append(v_columns, 'LastActionTime_Calculated'));
    v_order := report."fn_TranslateClause"(COALESCE(NULLIF(v_json ->> 'OrderBy', ''), 'ORDER BY MetadataId'), array_append(v_columns, 'LastActionTime_Calculated'));
    IF v_take > 0 THEN
        v_page := format(' OFFSET %s LIMIT %s', v_skip, v_take);
    END IF;
    IF NOT ('DomainId' = ANY(v_columns)) AND v_mode <> 2 THEN
        -- a type without a domain field shows none of its instances to a filtered user
        v_domains := '{}';
    END IF;
    IF v_mode = 2 THEN
        OPEN c FOR EXECUTE format(
            'SELECT count(*) AS "TotalRows_Internal" FROM (SELECT *, COALESCE("UpdateTime_Internal", "CreationTime_Internal") AS "LastActionTime_Calculated" FROM report.%I WHERE "LanguageId" = $1) t %s%s',
            v_table, CASE WHEN v_where ~* '^\s*WHERE' THEN v_where || ' AND ' ELSE 'WHERE ' END,
            CASE WHEN 'DomainId' = ANY(v_columns) THEN '"DomainId" = ANY($2)' ELSE 'false' END)
            USING v_language, COALESCE(v_domains, '{}');
    ELSE
        OPEN c FOR EXECUTE format(
            'SELECT %s, count(*) OVER () AS "TotalRows_Internal" FROM (SELECT *, COALESCE("UpdateTime_Internal", "CreationTime_Internal") AS "LastActionTime_Calculated" FROM report.%I WHERE "LanguageId" = $1) t %s%s %s%s',
            v_select, v_table, CASE WHEN v_where ~* '^\s*WHERE' THEN v_where || ' AND ' ELSE 'WHERE ' END,
            CASE WHEN 'DomainId' = ANY(v_columns) THEN '"DomainId" = ANY($2)' ELSE 'false' END,
            v_order, v_page)
            USING v_language, COALESCE(v_domains, '{}');
    END IF;
    RETURN NEXT c;
END
$f$;

-- {"MetadataTypeId","LanguageId","MetadataInstancesIds":[...],"InternalNameFields":[...]} ->
-- MetadataId and one column per asked field (its displayed value in the language).
CREATE OR REPLACE FUNCTION report."proc_Get_ParentField"("Parameters" text)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $f$
DECLARE
    v_json jsonb := CAST("Parameters" AS jsonb);
    v_type bigint := CAST(v_json ->> 'MetadataTypeId' AS bigint);
    v_language bigint := CAST(v_json ->> 'LanguageId' AS bigint);
    v_ids bigint[] := report."fn_JsonIds"(v_json -> 'MetadataInstancesIds');
    v_fields bigint[];
    v_cols text := '';
    r record;
    i int := 0;
    c refcursor := 'proc_Get_ParentField';
BEGIN
    FOR r IN SELECT f."FieldId", f."InternalName" FROM metadata."Fields" f
             JOIN jsonb_array_elements_text(COALESCE(v_json -> 'InternalNameFields', '[]')) n ON n = f."InternalName"
             WHERE f."MetadataTypeId" = v_type AND f."DeleteTime" IS NULL ORDER BY f."FieldId" LOOP
        i := i + 1;
        v_fields := v_fields || r."FieldId";
        v_cols := v_cols || format(', report."fn_FieldValue"(m."MetadataId", $2[%s], $3) AS %I', i, r."InternalName");
    END LOOP;
    OPEN c FOR EXECUTE format('SELECT m."MetadataId"%s FROM metadata."Metadata" m WHERE m."MetadataId" = ANY($1) AND m."DeleteTime" IS NULL ORDER BY m."MetadataId"', v_cols)
        USING v_ids, v_fields, v_language;
    RETURN NEXT c;
END
$f$;
