-- Stand-in for the Sage Timberline Office company database: the company records,
-- and the log of their changes that the ERP keeps, filled by a trigger.
CREATE TABLE company (
    id serial PRIMARY KEY,
    foreignid text UNIQUE,
    name text,
    phone text
);

CREATE TABLE company_changes (
    identity bigserial PRIMARY KEY,
    action text NOT NULL,
    id integer,
    foreignid text,
    name text,
    phone text
);

CREATE FUNCTION log_company_change() RETURNS trigger AS $$
DECLARE
    row company := CASE TG_OP WHEN 'DELETE' THEN OLD ELSE NEW END;
BEGIN
    INSERT INTO company_changes (action, id, foreignid, name, phone)
    VALUES (CASE TG_OP WHEN 'INSERT' THEN 'create' WHEN 'UPDATE' THEN 'update' ELSE 'delete' END,
            row.id, row.foreignid, row.name, row.phone);
    RETURN NULL;
END
$$ LANGUAGE plpgsql;

CREATE TRIGGER company_changes AFTER INSERT OR UPDATE OR DELETE ON company
    FOR EACH ROW EXECUTE FUNCTION log_company_change();
