-- Stand-in for SQL Server: teaches PostgreSQL the SQL Server functions and operator that the page's SQL uses.
create function getdate() returns timestamp language sql as 'select localtimestamp(3)';
-- convert(n, d, style): the provider has already turned convert(varchar(n), d, style) into this form.
create function convert(n int, d timestamp, style int) returns varchar language sql as
$$ select left(to_char(d, case style when 103 then 'DD/MM/YYYY' when 113 then 'DD Mon YYYY HH24:MI:SS:MS' end), n) $$;
create operator + (leftarg = text, rightarg = text, function = textcat);
