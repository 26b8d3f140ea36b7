-- Stand-in for the ERP host's database (not the real product): the ERP tables with just the columns the
-- plug-in's SQL and the stand-in use, in schema dbo, and the helper functions its T-SQL needs.
-- The integration columns (CDU_IDWordpress, CDU_ExportaWordpress, ...) and the TDU_ tables are not here:
-- the plug-in creates them (Utils.CriaCamposBD).
CREATE SCHEMA dbo;
SET search_path = dbo, public;
DO $$BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = dbo, public', current_database()); END$$;

-- T-SQL helpers
CREATE FUNCTION STD_FieldExists(t text, c text) RETURNS int LANGUAGE sql STABLE AS
  $$SELECT count(*)::int FROM information_schema.columns WHERE lower(table_name)=lower(t) AND lower(column_name)=lower(c) AND table_schema = ANY(current_schemas(false))$$;
CREATE FUNCTION STD_TableExists(t text) RETURNS int LANGUAGE sql STABLE AS
  $$SELECT count(*)::int FROM information_schema.tables WHERE lower(table_name)=lower(t) AND table_schema = ANY(current_schemas(false))$$;
CREATE FUNCTION year(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT extract(year FROM d)::int$$;
CREATE FUNCTION month(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT extract(month FROM d)::int$$;
CREATE FUNCTION day(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT extract(day FROM d)::int$$;
CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$SELECT localtimestamp$$;
CREATE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$SELECT gen_random_uuid()$$;
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- VersaoUltAct: a rowversion, bumped on every insert and update
CREATE SEQUENCE versao_seq;
CREATE FUNCTION versao_ult_act() RETURNS trigger LANGUAGE plpgsql AS $$BEGIN NEW.VersaoUltAct := nextval('dbo.versao_seq'); RETURN NEW; END$$;

CREATE TABLE Parametros (Parametro text PRIMARY KEY, Valor text);
INSERT INTO Parametros VALUES ('MoedaBase', 'EUR');

CREATE TABLE Familias (Familia text PRIMARY KEY, Descricao text);
CREATE TABLE SubFamilias (Familia text, SubFamilia text, Descricao text, PRIMARY KEY (Familia, SubFamilia));
CREATE TABLE Marcas (Marca text PRIMARY KEY, Descricao text);
CREATE TABLE Modelos (Modelo text PRIMARY KEY, Descricao text);
CREATE TABLE Iva (Iva text PRIMARY KEY, Descricao text, Taxa float8 DEFAULT 0);
CREATE TABLE Artigo (Artigo text PRIMARY KEY, Descricao text, Familia text, SubFamilia text, Marca text, Iva text, UnidadeBase text,
  ArtigoSubstituto text, ArtigoAssociado text, Peso float8 DEFAULT 0, StkActual float8 DEFAULT 0, TratamentoDim int DEFAULT 0,
  ArmazemSugestao text, LocalizacaoSugestao text, CodBarras text, VersaoUltAct bigint,
  CDU_ComprimentoWoo text, CDU_LarguraWoo text, CDU_AlturaWoo text);
CREATE TABLE ArtigoMoeda (Artigo text, Moeda text, Unidade text, PVP1 float8 DEFAULT 0, PVP2 float8 DEFAULT 0, PVP3 float8 DEFAULT 0,
  PVP4 float8 DEFAULT 0, PVP5 float8 DEFAULT 0, PVP6 float8 DEFAULT 0);
CREATE TABLE ArtigoIdioma (Artigo text, Idioma text, Descricao text, Caracteristicas text, DescricaoComercial text);
CREATE TABLE Clientes (Cliente text PRIMARY KEY, Nome text, Fac_Mor text, Fac_Mor1 text, Fac_Mor2 text, Fac_Local text, Fac_Cp text,
  Fac_Cploc text, Fac_Tel text, Pais text, NumContrib text, CondPag text, ModoPag text, VersaoUltAct bigint);
CREATE TABLE Fornecedores (Fornecedor text PRIMARY KEY, Nome text, Morada text, Morada2 text, Localidade text, CodigoPostal text,
  LocalidadeCodigoPostal text, Pais text, NumContribuinte text, CondPag text, ModoPag text);
CREATE TABLE EntidadesExternas (Entidade text PRIMARY KEY, Nome text, VersaoUltAct bigint);
CREATE TRIGGER versao BEFORE INSERT OR UPDATE ON Artigo FOR EACH ROW EXECUTE FUNCTION versao_ult_act();
CREATE TRIGGER versao BEFORE INSERT OR UPDATE ON Clientes FOR EACH ROW EXECUTE FUNCTION versao_ult_act();
CREATE TRIGGER versao BEFORE INSERT OR UPDATE ON EntidadesExternas FOR EACH ROW EXECUTE FUNCTION versao_ult_act();
CREATE TABLE Contactos (Id uuid PRIMARY KEY DEFAULT newid(), Contacto text, Nome text, Email text, EmailAssist text, EmailResid text);
CREATE TABLE LinhasContactoEntidades (IdContacto uuid, TipoEntidade text, Entidade text);
CREATE TABLE MoradasAlternativas (TipoEntidade text, Entidade text, MoradaAlternativa text, Morada text, Localidade text, Cp text,
  CpLocalidade text, CodigoLocal text, CDU_EmailLoja text);
CREATE TABLE Armazens (Armazem text PRIMARY KEY, Descricao text, Morada text, Localidade text, Cp text, CpLocalidade text, Pais text);
CREATE TABLE Anexos (Id uuid PRIMARY KEY DEFAULT newid(), Tabela int, Chave text, Tipo text, FicheiroOrig text, Descricao text, Web smallint DEFAULT 0);
CREATE TABLE CondPag (CondPag text PRIMARY KEY, Descricao text);
CREATE TABLE StdCamposVar (Tabela text, Campo text, Descricao text, Query text, Texto text, Visivel smallint, Ordem int,
  ValorDefeito text, ExportarTTE smallint);

-- Document types (TipoDocumento: 2 order, 3 delivery note, 4 invoice) and their series
CREATE TABLE DocumentosVenda (Documento text PRIMARY KEY, Descricao text, TipoDocumento int);
CREATE TABLE DocumentosCompra (Documento text PRIMARY KEY, Descricao text, TipoDocumento int, PagarReceber text, TipoDocSTK text, LigaStocks boolean DEFAULT false);
CREATE TABLE DocumentosInternos (Documento text PRIMARY KEY, Descricao text, TipoDocumento int, PagarReceber text, TipoDocSTK text);
CREATE TABLE DocumentosStk (Documento text PRIMARY KEY, Descricao text, TipoDocumento int);
CREATE TABLE SeriesVendas (TipoDoc text, Serie text, Descricao text, DataInicial date, DataFinal date, SerieInactiva smallint DEFAULT 0,
  SeriePorDefeito smallint DEFAULT 0, IvaIncluido smallint DEFAULT 0, PRIMARY KEY (TipoDoc, Serie));
CREATE TABLE SeriesCompras (LIKE SeriesVendas INCLUDING ALL);
CREATE TABLE SeriesInternos (LIKE SeriesVendas INCLUDING ALL);
CREATE TABLE SeriesStocks (LIKE SeriesVendas INCLUDING ALL);

-- Documents: header and lines (IdCabec = header ID, TipoLinha 10 item, 30 carriage, 60 comment)
CREATE TABLE Cabec (ID uuid PRIMARY KEY, TipoDoc text, Serie text, NumDoc int, Filial text DEFAULT '000', TipoEntidade text, Entidade text,
  Nome text, Morada text, Morada2 text, Localidade text, CodigoPostal text, LocalidadeCodigoPostal text, Pais text, NumContribuinte text,
  Observacoes text, TotalMerc float8, TotalIva float8, TotalDocumento float8);
CREATE TABLE Linhas (Id uuid PRIMARY KEY DEFAULT newid(), IdCabec uuid, NumLinha int, TipoLinha text, Artigo text, Descricao text,
  Quantidade float8, Unidade text, PrecUnit float8, Desconto1 float8, CodIva text, TaxaIva float8, PrecoLiquido float8, Armazem text,
  Localizacao text, Lote text);
CREATE TABLE CabecDoc (LIKE Cabec INCLUDING ALL, DataDoc timestamp, Data timestamp GENERATED ALWAYS AS (DataDoc) STORED,
  Documento text GENERATED ALWAYS AS (TipoDoc || ' ' || Serie || '/' || NumDoc::text) STORED, CondPag text, ModoPag text,
  NomeFac text, MoradaFac text, LocalidadeFac text, CodigoPostalFac text, LocalidadeCodigoPostalFac text, PaisFac text, NumContribuinteFac text,
  Anulado smallint DEFAULT 0, TipoEntidadeEntrega text, EntidadeDescarga text, MoradaAlternativaEntrega text, MoradaCarga text,
  CodPostalCarga text, CodPostalLocalidadeCarga text, LocalidadeCarga text, PaisCarga text, MoradaEntrega text, Morada2Entrega text,
  CodPostalEntrega text, CodPostalLocalidadeEntrega text, LocalidadeEntrega text, PaisEntrega text);
CREATE TABLE LinhasDoc (LIKE Linhas INCLUDING ALL);
CREATE TABLE CabecCompras (LIKE Cabec INCLUDING ALL, DataDoc timestamp, DataIntroducao timestamp, NumDocExterno text, IdDocOrigem uuid,
  CondPag text, CDU_IcpDocID text, MoradaEntrega text, CodPostalEntrega text, LocalidadeEntrega text, PaisEntrega text);
CREATE TABLE LinhasCompras (LIKE Linhas INCLUDING ALL, IdLinhaOrigem uuid);
CREATE TABLE CabecInternos (LIKE Cabec INCLUDING ALL, Data timestamp, DataVencimento timestamp, CondicaoPagamento text, Referencia text);
CREATE TABLE LinhasInternos (LIKE Linhas INCLUDING ALL, ContaCBL text, FuncionalCBL text, Data timestamp);
CREATE TABLE CabecStk (LIKE Cabec INCLUDING ALL, Data timestamp);
CREATE TABLE LinhasStk (LIKE Linhas INCLUDING ALL, EstadoStock text, ArmazemDestino text, LocalizacaoDestino text);
