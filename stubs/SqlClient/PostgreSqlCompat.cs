// Stand-in part (SQL Server over PostgreSQL): the T-SQL functions, operators and catalog views that
// the project's SQL uses and PostgreSQL lacks, installed once in each database (schema "sys", which
// the connections put on their search path) the first time a connection opens it.
using System.Collections.Concurrent;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    internal static class PostgreSqlCompat
    {
        private const int Version = 11;

        private static readonly ConcurrentDictionary<string, bool> done = new ConcurrentDictionary<string, bool>();

        /// <summary>A dropped database, created again, needs the helpers again.</summary>
        public static void Forget(string database)
        {
            foreach (var key in done.Keys.Where(k => k.EndsWith("/" + database, StringComparison.Ordinal)).ToList())
                done.TryRemove(key, out _);
        }

        public static void Ensure(NpgsqlConnection connection)
        {
            var key = connection.Host + ":" + connection.Port + "/" + connection.Database;
            if (done.ContainsKey(key))
                return;
            using (var check = new NpgsqlCommand("select obj_description(oid, 'pg_namespace') = 'calvilio compat " + Version + "' from pg_namespace where nspname = 'sys'", connection))
            {
                if (!(check.ExecuteScalar() is bool installed && installed))
                {
                    using (var tx = connection.BeginTransaction())
                    {
                        using (var install = new NpgsqlCommand(Script, connection, tx))
                            install.ExecuteNonQuery();
                        tx.Commit();
                    }
                }
            }
            done[key] = true;
        }

        /// <summary>
        /// Several helpers do less than SQL Server. scope_identity gives the session's latest value
        /// from any sequence, so an insert a trigger makes into another table shows through, which
        /// SCOPE_IDENTITY hides. formatmessage fills only %i, every one with the same single
        /// argument. object_id finds relations only, never functions or procedures. charindex takes
        /// no start position. serverproperty answers localhost and an empty product level whatever
        /// the host. sys.databases reports compatibility level 120 and ONLINE for every database.
        /// The log rows of master_files always have size 0. sys.objects calls every public function
        /// a scalar function.
        /// </summary>
        private const string Script = @"
select pg_advisory_xact_lock(74321);
create schema if not exists sys;
drop function if exists sys.dateadd(text, double precision, integer);
drop function if exists sys.datediff(text, integer, timestamp);
drop function if exists sys.datediff(text, timestamp, integer);

-- date parts as SQL Server names them
create or replace function sys.datepart_unit(part text) returns text language sql immutable as $$
  select case lower(part)
    when 'yy' then 'year' when 'yyyy' then 'year' when 'year' then 'year'
    when 'qq' then 'quarter' when 'q' then 'quarter' when 'quarter' then 'quarter'
    when 'mm' then 'month' when 'm' then 'month' when 'month' then 'month'
    when 'dy' then 'dayofyear' when 'y' then 'dayofyear' when 'dayofyear' then 'dayofyear'
    when 'dd' then 'day' when 'd' then 'day' when 'day' then 'day'
    when 'wk' then 'week' when 'ww' then 'week' when 'week' then 'week'
    when 'dw' then 'weekday' when 'w' then 'weekday' when 'weekday' then 'weekday'
    when 'hh' then 'hour' when 'hour' then 'hour'
    when 'mi' then 'minute' when 'n' then 'minute' when 'minute' then 'minute'
    when 'ss' then 'second' when 's' then 'second' when 'second' then 'second'
    when 'ms' then 'millisecond' when 'millisecond' then 'millisecond'
    else lower(part) end
$$;

-- a date given as a number of days: day 0 is 1900-01-01, as in SQL Server
create or replace function sys.day0(n integer) returns timestamp language sql immutable as $$
  select timestamp '1900-01-01' + n * interval '1 day'
$$;

create or replace function sys.dateadd(part text, n double precision, d timestamp) returns timestamp language sql immutable as $$
  select d + trunc(n) * case sys.datepart_unit(part)
    when 'year' then interval '1 year' when 'quarter' then interval '3 months' when 'month' then interval '1 month'
    when 'week' then interval '1 week' when 'hour' then interval '1 hour' when 'minute' then interval '1 minute'
    when 'second' then interval '1 second' when 'millisecond' then interval '1 millisecond'
    else interval '1 day' end
$$;

-- counts the boundaries crossed, as SQL Server does (weeks start on Sunday)
create or replace function sys.datediff(part text, a timestamp, b timestamp) returns integer language sql immutable as $$
  select (case sys.datepart_unit(part)
    when 'year' then extract(year from b) - extract(year from a)
    when 'quarter' then (extract(year from b) * 4 + extract(quarter from b)) - (extract(year from a) * 4 + extract(quarter from a))
    when 'month' then (extract(year from b) * 12 + extract(month from b)) - (extract(year from a) * 12 + extract(month from a))
    when 'week' then floor((b::date - date '1900-01-07') / 7.0) - floor((a::date - date '1900-01-07') / 7.0)
    when 'hour' then extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600
    when 'minute' then extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60
    when 'second' then extract(epoch from date_trunc('second', b) - date_trunc('second', a))
    when 'millisecond' then round(extract(epoch from date_trunc('milliseconds', b) - date_trunc('milliseconds', a)) * 1000)
    else b::date - a::date end)::integer
$$;

-- weekday: Sunday is 1 (SQL Server's us_english DATEFIRST 7)
create or replace function sys.datepart(part text, d timestamp) returns integer language sql immutable as $$
  select (case sys.datepart_unit(part)
    when 'weekday' then extract(dow from d) + 1
    when 'dayofyear' then extract(doy from d)
    when 'week' then (extract(doy from d)::integer - 1 + extract(dow from date_trunc('year', d))::integer) / 7 + 1
    when 'millisecond' then floor(extract(milliseconds from d))::integer % 1000
    when 'second' then floor(extract(second from d))
    when 'year' then extract(year from d) when 'quarter' then extract(quarter from d) when 'month' then extract(month from d)
    when 'day' then extract(day from d) when 'hour' then extract(hour from d) when 'minute' then extract(minute from d)
    end)::integer
$$;
create or replace function sys.datename(part text, d timestamp) returns text language sql immutable as $$
  select case sys.datepart_unit(part)
    when 'weekday' then trim(to_char(d, 'Day')) when 'month' then trim(to_char(d, 'Month'))
    else sys.datepart(part, d)::text end
$$;

create or replace function sys.year(d timestamp) returns integer language sql immutable as $$ select extract(year from d)::integer $$;
create or replace function sys.month(d timestamp) returns integer language sql immutable as $$ select extract(month from d)::integer $$;
create or replace function sys.day(d timestamp) returns integer language sql immutable as $$ select extract(day from d)::integer $$;
create or replace function sys.getdate() returns timestamp language sql stable as $$ select localtimestamp $$;
create or replace function sys.getutcdate() returns timestamp language sql stable as $$ select (now() at time zone 'utc') $$;
create or replace function sys.sysdatetime() returns timestamp language sql stable as $$ select localtimestamp $$;
create or replace function sys.newid() returns uuid language sql volatile as $$ select gen_random_uuid() $$;
create or replace function sys.len(s text) returns integer language sql immutable as $$ select length(rtrim(s)) $$;
create or replace function sys.datefromparts(y integer, m integer, d integer) returns date language sql immutable as $$ select make_date(y, m, d) $$;
create or replace function sys.datetimefromparts(y integer, m integer, d integer, h integer, mi integer, sec integer, ms integer) returns timestamp language sql immutable as $$
  select make_timestamp(y, m, d, h, mi, sec + ms / 1000.0)
$$;
create or replace function sys.charindex(needle text, haystack text) returns integer language sql immutable as $$ select strpos(haystack, needle) $$;
create or replace function sys.formatmessage(fmt text, arg bigint) returns text language sql immutable as $$ select replace(fmt, '%i', arg::text) $$;
create or replace function sys.serverproperty(name text) returns text language sql stable as $$
  select case lower(name) when 'productversion' then split_part(current_setting('server_version'), ' ', 1) when 'edition' then 'PostgreSQL'
    when 'productlevel' then '' when 'machinename' then 'localhost' when 'servername' then 'localhost' end
$$;
create or replace function sys.object_id(name text) returns integer language sql stable as $$ select to_regclass(lower(name))::oid::integer $$;
create or replace function sys.db_id(name text default null) returns integer language sql stable as $$
  select oid::integer from pg_database where datname = coalesce(name, current_database())
$$;

-- identity columns (serial or identity) of a table, by its name
create or replace function sys.identity_sequence(tbl text) returns text language sql stable as $$
  select pg_get_serial_sequence(c.oid::regclass::text, a.attname)
  from pg_attribute a join pg_class c on c.oid = a.attrelid
  where c.oid = to_regclass(lower(tbl)) and a.attnum > 0 and not a.attisdropped
    and pg_get_serial_sequence(c.oid::regclass::text, a.attname) is not null
  order by a.attnum limit 1
$$;
create or replace function sys.identity_column(tbl text) returns text language sql stable as $$
  select a.attname::text
  from pg_attribute a join pg_class c on c.oid = a.attrelid
  where c.oid = to_regclass(lower(tbl)) and a.attnum > 0 and not a.attisdropped
    and pg_get_serial_sequence(c.oid::regclass::text, a.attname) is not null
  order by a.attnum limit 1
$$;
create or replace function sys.scope_identity() returns numeric language plpgsql volatile as $$
begin
  return lastval();
exception when others then
  return null;
end $$;
create or replace function sys.ident_current(tbl text) returns numeric language plpgsql volatile as $$
declare seq text := sys.identity_sequence(tbl); v numeric;
begin
  if seq is null then return null; end if;
  execute format('select last_value from %s', seq) into v;
  return v;
end $$;
-- DBCC CHECKIDENT (table, RESEED, n): the next row gets n + 1; without n, the largest id + 1
create or replace function sys.checkident(tbl text, mode text, newval bigint) returns void language plpgsql volatile as $$
declare seq text := sys.identity_sequence(tbl); col text := sys.identity_column(tbl); m bigint;
begin
  if seq is null then return; end if;
  if newval is null then
    execute format('select max(%I) from %s', col, to_regclass(lower(tbl))) into m;
    if m is null then perform setval(seq, 1, false); else perform setval(seq, m, true); end if;
  elsif newval < 1 then
    perform setval(seq, 1, false);
  else
    perform setval(seq, newval, true);
  end if;
end $$;
-- SET IDENTITY_INSERT t OFF: explicit ids were written, so the next generated one follows them
create or replace function sys.identity_insert(tbl text, turn_on boolean) returns void language plpgsql volatile as $$
begin
  if not turn_on then perform sys.checkident(tbl, 'reseed', null); end if;
end $$;

-- sp_rename 'table', 'new' / 'table.column', 'new', 'COLUMN' / 'constraint or index', 'new'
create or replace function sys.sp_rename(objname text, newname text, objtype text default null) returns void language plpgsql volatile as $$
declare t text; c text; owner regclass;
begin
  objname := lower(objname); newname := lower(newname);
  if upper(coalesce(objtype, '')) = 'COLUMN' then
    t := split_part(objname, '.', 1); c := split_part(objname, '.', 2);
    execute format('alter table %s rename column %I to %I', to_regclass(t), c, newname);
  elsif exists (select 1 from pg_constraint where conname = objname) then
    select conrelid::regclass into owner from pg_constraint where conname = objname limit 1;
    execute format('alter table %s rename constraint %I to %I', owner, objname, newname);
  elsif to_regclass(objname) is not null and (select relkind from pg_class where oid = to_regclass(objname)) = 'i' then
    execute format('alter index %s rename to %I', to_regclass(objname), newname);
  elsif to_regclass(objname) is not null then
    execute format('alter table %s rename to %I', to_regclass(objname), newname);
  else
    raise exception 'Either the parameter @objname is ambiguous or the claimed @objtype (%) is wrong.', objtype;
  end if;
end $$;

-- 'a' + 'b' joins strings; a bit (boolean) compares with 1 and 0, and ~ inverts it
do $$
begin
  if not exists (select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
    create operator sys.+ (leftarg = text, rightarg = text, function = textcat);
  end if;
end $$;
create or replace function sys.bool_eq_int(a boolean, b integer) returns boolean language sql immutable as $$ select a = (b <> 0) $$;
create or replace function sys.int_eq_bool(a integer, b boolean) returns boolean language sql immutable as $$ select (a <> 0) = b $$;
create or replace function sys.bool_ne_int(a boolean, b integer) returns boolean language sql immutable as $$ select a <> (b <> 0) $$;
create or replace function sys.int_ne_bool(a integer, b boolean) returns boolean language sql immutable as $$ select (a <> 0) <> b $$;
create or replace function sys.bool_not(a boolean) returns boolean language sql immutable as $$ select not a $$;
-- isnull(x, 0 or 1): a bit (boolean) gives SQL Server's int, any other type its own
create or replace function sys.isnull(a boolean, b integer) returns integer language sql immutable as $$ select coalesce(a::integer, b) $$;
create or replace function sys.isnull(a anycompatible, b anycompatible) returns anycompatible language sql immutable as $$ select coalesce(a, b) $$;
-- '' set into a column of another type, or in place of one (isnull(x, '')), which SQL Server converts (0 for a
-- number, 1900-01-01 for a date): the empty value of that type
create or replace function sys.empty_like(x integer) returns integer language sql immutable as $$ select 0 $$;
create or replace function sys.empty_like(x bigint) returns bigint language sql immutable as $$ select 0::bigint $$;
create or replace function sys.empty_like(x numeric) returns numeric language sql immutable as $$ select 0::numeric $$;
create or replace function sys.empty_like(x boolean) returns boolean language sql immutable as $$ select false $$;
create or replace function sys.empty_like(x text) returns text language sql immutable as $$ select ''::text $$;
create or replace function sys.empty_like(x smallint) returns smallint language sql immutable as $$ select 0::smallint $$;
create or replace function sys.empty_like(x double precision) returns double precision language sql immutable as $$ select 0::double precision $$;
create or replace function sys.empty_like(x timestamp) returns timestamp language sql immutable as $$ select timestamp '1900-01-01' $$;
do $$
begin
  if not exists (select 1 from pg_operator where oprname = '=' and oprleft = 'boolean'::regtype and oprright = 'integer'::regtype) then
    create operator sys.= (leftarg = boolean, rightarg = integer, function = sys.bool_eq_int);
    create operator sys.= (leftarg = integer, rightarg = boolean, function = sys.int_eq_bool);
    create operator sys.<> (leftarg = boolean, rightarg = integer, function = sys.bool_ne_int);
    create operator sys.<> (leftarg = integer, rightarg = boolean, function = sys.int_ne_bool);
  end if;
  if not exists (select 1 from pg_operator where oprname = '~' and oprleft = 0 and oprright = 'boolean'::regtype) then
    create operator sys.~ (rightarg = boolean, function = sys.bool_not);
  end if;
end $$;
-- 1 and 0 may be stored in a bit (boolean) column, as in SQL Server
do $$
begin
  update pg_cast set castcontext = 'a' where castsource = 'integer'::regtype and casttarget = 'boolean'::regtype and castcontext = 'e';
exception when insufficient_privilege then
  null;
end $$;

-- catalog views under their SQL Server names
create or replace view sys.sysdatabases as select datname::text as name, oid::integer as dbid from pg_database;
create or replace view sys.databases as
  select datname::text as name, oid::integer as database_id, 120 as compatibility_level, 'ONLINE'::text as state_desc from pg_database;
create or replace view sys.tables as
  select c.oid::integer as object_id, c.relname::text as name, 'USER_TABLE'::text as type_desc
  from pg_class c join pg_namespace n on n.oid = c.relnamespace
  where c.relkind in ('r', 'p') and n.nspname = 'public';
create or replace view sys.objects as
  select c.oid::integer as object_id, c.relname::text as name,
         case c.relkind when 'v' then 'VIEW' else 'USER_TABLE' end as type_desc
  from pg_class c join pg_namespace n on n.oid = c.relnamespace
  where c.relkind in ('r', 'p', 'v') and n.nspname = 'public'
  union all
  select p.oid::integer, p.proname::text, 'SQL_SCALAR_FUNCTION'
  from pg_proc p join pg_namespace n on n.oid = p.pronamespace
  where n.nspname = 'public';
create or replace view sys.indexes as
  select i.indrelid::integer as object_id, i.indexrelid::integer as index_id, c.relname::text as name
  from pg_index i join pg_class c on c.oid = i.indexrelid join pg_namespace n on n.oid = c.relnamespace
  where n.nspname = 'public';
create or replace view sys.index_columns as
  select i.indrelid::integer as object_id, i.indexrelid::integer as index_id, k.attnum::integer as column_id
  from pg_index i cross join lateral unnest(i.indkey) as k(attnum)
  join pg_class c on c.oid = i.indexrelid join pg_namespace n on n.oid = c.relnamespace
  where n.nspname = 'public' and k.attnum > 0;
create or replace view sys.all_columns as
  select a.attrelid::integer as object_id, a.attnum::integer as column_id, a.attname::text as name
  from pg_attribute a where a.attnum > 0 and not a.attisdropped;
create or replace view sys.columns as select * from sys.all_columns;
create or replace view sys.identity_columns as
  select c.oid::integer as object_id, a.attname::text as name, s.seqstart as seed_value, s.seqincrement as increment_value, ps.last_value
  from pg_class c join pg_namespace n on n.oid = c.relnamespace and n.nspname = 'public'
  join pg_attribute a on a.attrelid = c.oid and a.attnum > 0 and not a.attisdropped
  join pg_sequence s on s.seqrelid = to_regclass(pg_get_serial_sequence(c.oid::regclass::text, a.attname))
  left join pg_sequences ps on ps.schemaname || '.' || ps.sequencename = pg_get_serial_sequence(c.oid::regclass::text, a.attname)
  where c.relkind in ('r', 'p');
create or replace view sys.sysindexes as select name from sys.indexes;
create or replace view sys.sysobjects as select object_id as id, name from sys.objects;
-- database files: the data directory and the write-ahead log, sizes in 8 KB pages
create or replace view sys.master_files as
  select oid::integer as database_id, 0 as file_id, 0 as type, 'ROWS'::text as type_desc, datname::text as name,
         current_setting('data_directory') || '/base/' || oid as physical_name, (pg_database_size(oid) / 8192)::integer as size
  from pg_database where datallowconn
  union all
  select oid::integer, 2, 1, 'LOG', datname::text || '_log', current_setting('data_directory') || '/pg_wal', 0
  from pg_database where datallowconn;
create or replace view sys.database_files as
  select file_id, type, type_desc, name, physical_name, size from sys.master_files where database_id = (select oid::integer from pg_database where datname = current_database());

-- information_schema as SQL Server shows it: the database's own objects only
create or replace view sys.information_schema_tables as select * from information_schema.tables where table_schema = 'public';
create or replace view sys.information_schema_columns as select * from information_schema.columns where table_schema = 'public';
create or replace view sys.information_schema_views as select * from information_schema.views where table_schema = 'public';
create or replace view sys.information_schema_table_constraints as select * from information_schema.table_constraints where table_schema = 'public';
create or replace view sys.information_schema_key_column_usage as select * from information_schema.key_column_usage where table_schema = 'public';
create or replace view sys.information_schema_referential_constraints as select * from information_schema.referential_constraints where constraint_schema = 'public';
create or replace view sys.spt_values as select g as number, 'P'::text as type from generate_series(0, 2047) g;

comment on schema sys is 'calvilio compat 11';
";
    }
}
