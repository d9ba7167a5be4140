-- Stand-in for the Snowflake warehouse (stubs/warehouse): the demo account it serves.
-- Run by psql as the cluster's superuser. A Snowflake database is a PostgreSQL database, a role a
-- PostgreSQL role; the SNOWFLAKE database holds the stand-in's own tables (ACCOUNT_USAGE).

create role sysadmin nologin;
create role analyst nologin;
create role demo_user login password 'Demo-2024' in role sysadmin, analyst;
alter role demo_user set snowflake.default_role = 'sysadmin';
alter role demo_user set snowflake.default_warehouse = 'compute_wh';

create database snowflake;
create database demo_db owner sysadmin;
create database sales_db owner sysadmin;

\connect snowflake
create schema account_usage;
create table account_usage.warehouses (
    name text primary key, state text not null, type text not null default 'STANDARD', size text not null,
    min_cluster_count int not null default 1, max_cluster_count int not null default 1,
    started_clusters int not null default 0, auto_suspend int default 600, auto_resume text default 'true',
    created_on timestamp not null default now(), owner text, comment text);
create table account_usage.sessions (
    session_id bigserial primary key, user_name text, role_name text, warehouse_name text, database_name text,
    schema_name text, created_on timestamptz not null default now());
create table account_usage.query_history (
    query_id text primary key, query_text text, database_name text, schema_name text, query_type text,
    session_id bigint, user_name text, role_name text, warehouse_name text, warehouse_size text,
    warehouse_type text, query_tag text, execution_status text, error_code text, error_message text,
    start_time timestamptz, end_time timestamptz, total_elapsed_time bigint, bytes_scanned bigint,
    rows_produced bigint);
-- INFORMATION_SCHEMA.QUERY_HISTORY shows every user their own statements, a failed one as FAILED_WITH_ERROR where
-- ACCOUNT_USAGE (which needs SYSADMIN) says FAIL
create view account_usage.user_query_history as select query_id, query_text, database_name, schema_name, query_type,
    session_id, user_name, role_name, warehouse_name, warehouse_size, warehouse_type, query_tag,
    case execution_status when 'FAIL' then 'FAILED_WITH_ERROR' else execution_status end as execution_status,
    error_code, error_message, start_time, end_time, total_elapsed_time, bytes_scanned, rows_produced
    from account_usage.query_history
    where user_name = case when session_user = lower(session_user) then upper(session_user) else session_user end;
grant usage on schema account_usage to public;
grant select on account_usage.warehouses, account_usage.sessions, account_usage.user_query_history to public;
grant select on account_usage.query_history to sysadmin;
drop schema public;
insert into account_usage.warehouses (name, state, size, max_cluster_count, started_clusters, owner, comment) values
    ('COMPUTE_WH', 'STARTED', 'X-Small', 1, 1, 'SYSADMIN', 'Default warehouse'),
    ('REPORTING_WH', 'SUSPENDED', 'Medium', 2, 0, 'SYSADMIN', 'Reports');

\connect demo_db
set role sysadmin;
create schema sales;
create schema hr;
create table public.customers (
    id integer constraint pk_customers primary key,
    name varchar(100) not null,
    city varchar(50),
    created_at timestamp default now());
comment on table public.customers is 'Customers of the demo shop';
create table sales.orders (
    id integer constraint pk_orders primary key,
    customer_id integer not null constraint fk_orders_customer references public.customers (id),
    amount numeric(10,2),
    ordered_on date);
create table sales.order_items (
    order_id integer constraint fk_items_order references sales.orders (id),
    line_no integer,
    product varchar(50),
    qty integer,
    constraint pk_order_items primary key (order_id, line_no));
create table hr.employees (
    id serial constraint pk_employees primary key,
    full_name text not null,
    salary numeric(12,2),
    active boolean default true);
create view sales.customer_totals as
    select c.name, sum(o.amount) as total from public.customers c join sales.orders o on o.customer_id = c.id
    group by c.name;
create procedure sales.add_customer(p_id integer, p_name varchar, p_city varchar) language plpgsql as $$
begin
    insert into public.customers (id, name, city) values (p_id, p_name, p_city);
end $$;
create function sales.order_total(p_order integer) returns numeric language sql as $$
    select sum(qty) * 10 from sales.order_items where order_id = p_order
$$;
insert into public.customers (id, name, city) values (1, 'Alba', 'Lisbon'), (2, 'Bruno', 'Porto'), (3, 'Carla', 'Faro');
insert into sales.orders values (10, 1, 120.50, '2024-01-05'), (11, 1, 80.00, '2024-02-11'), (12, 2, 15.25, '2024-03-02');
insert into sales.order_items values (10, 1, 'Chair', 2), (10, 2, 'Desk', 1), (11, 1, 'Lamp', 4), (12, 1, 'Pen', 10);
insert into hr.employees (full_name, salary) values ('Diana Costa', 3100), ('Eva Lima', 2800);
grant usage on schema sales, hr to analyst;
grant select on all tables in schema public, sales, hr to analyst;

\connect sales_db
set role sysadmin;
create schema staging;
create table public.regions (
    code char(2) constraint pk_regions primary key,
    name varchar(40) not null);
create table public.stores (
    id integer constraint pk_stores primary key,
    region_code char(2) constraint fk_stores_region references public.regions (code),
    opened date);
create table staging.raw_sales (store_id integer, sold_on date, total numeric(12,2));
create view public.stores_by_region as
    select r.name as region, count(s.id) as stores from public.regions r left join public.stores s on s.region_code = r.code
    group by r.name;
insert into public.regions values ('N', 'North'), ('S', 'South');
insert into public.stores values (1, 'N', '2020-05-01'), (2, 'S', '2021-09-15'), (3, 'S', '2023-01-20');
insert into staging.raw_sales values (1, '2024-04-01', 1500.00), (3, '2024-04-01', 920.40);
grant usage on schema staging to analyst;
grant select on all tables in schema public, staging to analyst;
