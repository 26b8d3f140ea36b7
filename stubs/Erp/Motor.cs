// Stand-in for the ERP host (not the real product): the engine (ErpBS), its data services (ErpDS100)
// and the platform object (StdPlatBS100.StdBSInterfPub).
using System;
using System.IO;
using System.Linq;
using ErpStandIn;
using StdBE100;

namespace ErpBS100
{
    /// <summary>The ERP engine ("Motor") over one company database in PostgreSQL.</summary>
    public class ErpBS
    {
        internal readonly Bd Bd;

        /// <summary>Opens the company database: the connection string given, else env ERP_PG, else
        /// "Host=127.0.0.1;Username=postgres;Database=erp".</summary>
        public ErpBS(string LigacaoPg = null)
        {
            Bd = new Bd(LigacaoPg);
            Base = new IBasBS100.BasBSBase(Bd);
            Vendas = new IVndBS100.VndBSVendas(this);
            Compras = new ICmpBS100.CmpBSCompras(this);
            Internos = new IIntBS100.IntBSInternos(this);
            Inventario = new IInvBS100.InvBSInventario(this);
            DSO = new ErpDS100.ErpDSO(this);
            Contexto = new ErpBSContexto(Bd);
        }

        public void FechaEmpresa() => Bd.Fecha();

        public StdBELista Consulta(string Query) => Bd.Lista(TSql.ParaPg(Query));

        public IBasBS100.BasBSBase Base { get; }
        public IVndBS100.VndBSVendas Vendas { get; }
        public ICmpBS100.CmpBSCompras Compras { get; }
        public IIntBS100.IntBSInternos Internos { get; }
        public IInvBS100.InvBSInventario Inventario { get; }
        public ErpDS100.ErpDSO DSO { get; }
        public ErpBSContexto Contexto { get; }

        // General parameters (table Parametros).
        internal string Parametro(string nome) => (string)Bd.Valor("select Valor from Parametros where Parametro=@p0", nome) ?? "";
    }

    public class ErpBSContexto
    {
        readonly Bd bd;
        internal ErpBSContexto(Bd bd) { this.bd = bd; }
        public string MoedaBase => (string)bd.Valor("select Valor from Parametros where Parametro='MoedaBase'") ?? "EUR";
        public string CodEmp => (string)bd.Valor("select Valor from Parametros where Parametro='CodEmp'") ?? bd.NomeBD;
    }
}

namespace ErpDS100
{
    public class ErpDSO
    {
        readonly ErpBS100.ErpBS motor;
        internal ErpDSO(ErpBS100.ErpBS motor) { this.motor = motor; Plat = new StdPlatBS100.StdBSInterfPub(motor); }
        public void ExecuteSQL(string Sql) => motor.Bd.Executa(TSql.ParaPg(Sql));
        public StdPlatBS100.StdBSInterfPub Plat { get; }
    }
}

namespace StdPlatBS100
{
    /// <summary>The platform ("Plataforma") of the ERP, over the engine's database.</summary>
    public class StdBSInterfPub
    {
        public StdBSInterfPub(ErpBS100.ErpBS Motor)
        {
            ExecSql = new StdBSExecSql(Motor.Bd);
            BaseDados = new StdBSBaseDados(Motor.Bd);
        }
        public StdBSExecSql ExecSql { get; }
        public StdBSRegistry RegistryDrarotro { get; } = new StdBSRegistry();
        public StdBSFicheiros Ficheiros { get; } = new StdBSFicheiros();
        public StdBSBaseDados BaseDados { get; }
        public StdBSUtils Utils { get; } = new StdBSUtils();
    }

    public class StdBSExecSql
    {
        readonly Bd bd;
        internal StdBSExecSql(Bd bd) { this.bd = bd; }

        /// <summary>tpInsert inserts the row (key fields left empty take the table default); tpUpdate updates
        /// the row whose key fields match.</summary>
        public void Executa(StdBEExecSql Sql)
        {
            var chaves = Sql.Campos.Where(c => c.Chave && !string.IsNullOrEmpty(Bd.Texto(c.Valor))).ToDictionary(c => c.Nome, c => c.Valor);
            var valores = Sql.Campos.Where(c => !c.Chave || !string.IsNullOrEmpty(Bd.Texto(c.Valor))).ToDictionary(c => c.Nome, c => c.Valor);
            if (Sql.tpQuery == StdBETipos.EnumTpQuery.tpUpdate) bd.Actualiza(Sql.Tabela, valores, chaves);
            else bd.Insere(Sql.Tabela, valores);
        }
    }

    /// <summary>Paths of the company's data: env ERP_DADOS, else ErpDados in the temporary folder.</summary>
    public class StdBSRegistry
    {
        internal static string Dados => Environment.GetEnvironmentVariable("ERP_DADOS") ?? Path.Combine(Path.GetTempPath(), "ErpDados");
        public string DaPercursoDadosEx(string Aplicacao, string Instancia) => Dados;
        public string DaPercursoAnexos => Path.Combine(Dados, "ANEXOS") + Path.DirectorySeparatorChar;
    }

    public class StdBSFicheiros
    {
        /// <summary>The file as given when it exists, else the file of that name in the attachments folder.</summary>
        public string DaLocalizacaoFicheiro(string Ficheiro) =>
            File.Exists(Ficheiro) ? Ficheiro : Path.Combine(StdBSRegistry.Dados, "ANEXOS", Path.GetFileName(Ficheiro));
    }

    public class StdBSBaseDados
    {
        readonly Bd bd;
        internal StdBSBaseDados(Bd bd) { this.bd = bd; }
        public string DaNomeBDdaEmpresa(string CodEmp) => bd.NomeBD;
        public string DaConnectionStringNETEx(string BaseDados, string Instancia, string Extra) =>
            new Npgsql.NpgsqlConnectionStringBuilder(bd.Ligacao) { Database = BaseDados }.ConnectionString;
    }

    public class StdBSUtils
    {
        public bool FBool(object Valor) => Valor is bool b ? b
            : Valor is string s ? s == "1" || s == "-1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)
            : Valor != null && !(Valor is DBNull) && Convert.ToDouble(Valor) != 0;
    }
}
