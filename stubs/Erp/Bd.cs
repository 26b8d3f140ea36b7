// Stand-in for the ERP host (not the real product): its data lives in PostgreSQL; this file holds the
// connection, the small T-SQL -> PostgreSQL rewrite of exactly the forms the plug-in sends, and StdBE100.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using StdBE100;

namespace ErpStandIn
{
    internal sealed class Bd
    {
        public const string LigacaoDefeito = "Host=127.0.0.1;Username=postgres;Database=erp";
        readonly NpgsqlConnection cn;
        public readonly string Ligacao;

        public Bd(string ligacao)
        {
            Ligacao = ligacao ?? Environment.GetEnvironmentVariable("ERP_PG") ?? LigacaoDefeito;
            var b = new NpgsqlConnectionStringBuilder(Ligacao) { Enlist = false };
            cn = new NpgsqlConnection(b.ConnectionString);
            cn.Open();
        }

        public string NomeBD => cn.Database;
        public void Fecha() => cn.Close();

        // Every parameter goes as text of unknown type, so PostgreSQL types it from its use (uuid, int, ...).
        NpgsqlCommand Cmd(string sql, object[] p)
        {
            // As the ERP's own data access does, the work joins an ambient TransactionScope: it stays only if the scope completes.
            if (System.Transactions.Transaction.Current != null) cn.EnlistTransaction(System.Transactions.Transaction.Current);
            var c = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < p.Length; i++)
                c.Parameters.Add(new NpgsqlParameter("p" + i, NpgsqlDbType.Unknown) { Value = (object)Texto(p[i]) ?? DBNull.Value });
            return c;
        }

        public static string Texto(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? "1" : "0";
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        public int Executa(string sql, params object[] p) { using (var c = Cmd(sql, p)) return c.ExecuteNonQuery(); }

        public StdBELista Lista(string sql, params object[] p)
        {
            using (var c = Cmd(sql, p))
            using (var r = c.ExecuteReader())
            {
                var l = new StdBELista();
                for (int i = 0; i < r.FieldCount; i++) l.Colunas.Add(r.GetName(i));
                while (r.Read())
                {
                    var v = new object[r.FieldCount];
                    r.GetValues(v);
                    l.Linhas.Add(v);
                }
                return l;
            }
        }

        public List<Dictionary<string, object>> Linhas(string sql, params object[] p)
        {
            var l = Lista(sql, p);
            return l.Linhas.Select(v => l.Colunas.Select((c, i) => (c, i)).ToDictionary(x => x.c, x => v[x.i], StringComparer.OrdinalIgnoreCase)).ToList();
        }

        public Dictionary<string, object> Linha(string sql, params object[] p) => Linhas(sql, p).FirstOrDefault();

        public object Valor(string sql, params object[] p)
        {
            var l = Lista(sql, p);
            return l.Linhas.Count == 0 || l.Linhas[0][0] is DBNull ? null : l.Linhas[0][0];
        }

        // Value of one column of the row found; a NULL text column gives "", no row gives null.
        public dynamic Atributo(string tabela, string campo, string onde, params object[] p)
        {
            if (!Regex.IsMatch(campo, @"^\w+$")) throw new ArgumentException("Campo inválido: " + campo);
            using (var c = Cmd($"select {campo} from {tabela} where {onde}", p))
            using (var r = c.ExecuteReader())
            {
                if (!r.Read()) return null;
                return r.IsDBNull(0) ? (r.GetFieldType(0) == typeof(string) ? "" : null) : r.GetValue(0);
            }
        }

        public HashSet<string> Colunas(string tabela) => new HashSet<string>(
            Lista("select column_name from information_schema.columns where lower(table_name)=lower(@p0) and is_generated='NEVER' and table_schema = any(current_schemas(false))", tabela)
                .Linhas.Select(v => (string)v[0]), StringComparer.OrdinalIgnoreCase);

        // Empty texts are written as NULL; Insere leaves NULLs to the column default.
        static object Nulo(object v) => v is string s && s == "" ? null : v;

        public void Insere(string tabela, IDictionary<string, object> valores)
        {
            var col = Colunas(tabela);
            var v = valores.Where(k => col.Contains(k.Key) && Nulo(k.Value) != null).ToList();
            Executa($"insert into {tabela} ({string.Join(",", v.Select(k => k.Key))}) values ({string.Join(",", v.Select((k, i) => "@p" + i))})",
                v.Select(k => k.Value).ToArray());
        }

        public void Transacao(Action a)
        {
            if (System.Transactions.Transaction.Current != null) { a(); return; }
            Executa("begin");
            try { a(); Executa("commit"); }
            catch { Executa("rollback"); throw; }
        }

        public void Actualiza(string tabela, IDictionary<string, object> valores, IDictionary<string, object> chaves)
        {
            var col = Colunas(tabela);
            var v = valores.Where(k => col.Contains(k.Key) && !chaves.ContainsKey(k.Key)).Concat(chaves).ToList();
            int n = v.Count - chaves.Count;
            Executa($"update {tabela} set {string.Join(",", v.Take(n).Select((k, i) => $"{k.Key}=@p{i}"))} where {string.Join(" and ", v.Skip(n).Select((k, i) => $"{k.Key}=@p{i + n}"))}",
                v.Select(k => Nulo(k.Value)).ToArray());
        }

        // Simple-typed public properties of an object, by name.
        public static Dictionary<string, object> Campos(object o) => o.GetType().GetProperties()
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime)))
            .ToDictionary(p => p.Name, p => p.GetValue(o), StringComparer.OrdinalIgnoreCase);

        // Fills the properties named as the row's columns; CDU_ columns go to CamposUtil.
        public static T Preenche<T>(T o, IDictionary<string, object> linha)
        {
            foreach (var kv in linha)
            {
                var p = o.GetType().GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null && p.CanWrite && p.PropertyType != typeof(StdBECampos)) p.SetValue(o, Conv(kv.Value, p.PropertyType));
                else if (kv.Key.StartsWith("cdu_", StringComparison.OrdinalIgnoreCase) && o is EntidadeBase e)
                    e.CamposUtil.Add(new StdBECampo { Nome = kv.Key, Valor = kv.Value });
            }
            return o;
        }

        static object Conv(object v, Type t)
        {
            if (v == null || v is DBNull) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return Texto(v);
            if (t == typeof(bool)) return Convert.ToInt64(v is bool b ? (b ? 1 : 0) : v) != 0;
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Base of the entities that carry their row's CDU_ columns.</summary>
    public abstract class EntidadeBase
    {
        public StdBECampos CamposUtil { get; set; } = new StdBECampos();
    }

    /// <summary>Lines of a document: GetEdita is 1-based.</summary>
    public class Linhas<T> : List<T>
    {
        public T GetEdita(int indice) => this[indice - 1];
        public int NumItens => Count;
    }

    /// <summary>Rewrites the T-SQL forms the plug-in sends into PostgreSQL. Not a general translator.</summary>
    internal static class TSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string ParaPg(string sql)
        {
            var lits = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { lits.Add(m.Value); return "\u0001" + (lits.Count - 1) + "\u0002"; });
            s = Regex.Replace(s, @"\[([^\]]*)\]", "$1");
            s = Regex.Replace(s, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", I);
            s = Regex.Replace(s, @"\bON\s+PRIMARY\b", "", I);
            s = Regex.Replace(s, @"\bisnull\s*\(", "coalesce(", I);
            s = Regex.Replace(s, @"\bnvarchar\s*\(\s*max\s*\)", "text", I);
            s = Regex.Replace(s, @"\bnvarchar\b", "varchar", I);
            s = Regex.Replace(s, @"\bbit\b", "smallint", I);
            s = Regex.Replace(s, @"\buniqueidentifier\b", "uuid", I);
            s = Regex.Replace(s, @"\blike\b", "ilike", I);
            s = Converte(s);
            s = Blocos(s);
            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => lits[int.Parse(m.Groups[1].Value)]);
        }

        // CONVERT(type, x[, style]), innermost first.
        static string Converte(string s)
        {
            Match m;
            while ((m = Regex.Match(s, @"\bCONVERT\s*\(", I | RegexOptions.RightToLeft)).Success)
            {
                int a = m.Index + m.Length - 1, f = a, prof = 0;
                var args = new List<string>();
                int ini = a + 1;
                for (; ; f++)
                {
                    char c = s[f];
                    if (c == '(') prof++;
                    else if (c == ')' && --prof == 0) { args.Add(s.Substring(ini, f - ini).Trim()); break; }
                    else if (c == ',' && prof == 1) { args.Add(s.Substring(ini, f - ini).Trim()); ini = f + 1; }
                }
                string tipo = args[0], x = args[1], estilo = args.Count > 2 ? args[2] : null, r;
                if (Regex.IsMatch(tipo, @"^(var)?binary\b", I)) r = $"int8send(({x})::bigint)";
                else if (estilo == "1") r = $"('0x' || upper(encode({x}, 'hex')))";
                else if (estilo != null) r = $"CAST(to_char({x}, 'YYYY-MM-DD HH24:MI:SS.MS') AS {tipo})";
                else r = $"CAST({x} AS {tipo})";
                s = s.Substring(0, m.Index) + r + s.Substring(f + 1);
            }
            return s;
        }

        // Splits a batch into statements; IF (...) BEGIN ... END becomes a DO block.
        static string Blocos(string s)
        {
            var saida = new StringBuilder();
            var atual = new StringBuilder();
            int prof = 0, blocos = 0, cases = 0;
            bool temIf = false, emCond = false;
            void Fecha()
            {
                var t = atual.ToString().Trim();
                if (t.Length > 0) saida.Append(Instrucao(t)).Append(";\n");
                atual.Clear();
            }
            foreach (Match m in Regex.Matches(s, @"\w+|.", RegexOptions.Singleline))
            {
                string w = m.Value, u = w.ToUpperInvariant();
                if (w == "(") prof++;
                else if (w == ")") prof--;
                else if (prof == 0 && char.IsLetter(w[0]))
                {
                    if (u == "CASE") cases++;
                    else if (u == "END" && cases > 0) cases--;
                    else if (u == "IF") { Fecha(); temIf = emCond = true; saida.Append("IF "); continue; }
                    else if (u == "BEGIN" && emCond) { saida.Append(atual).Append(" THEN\n"); atual.Clear(); emCond = false; blocos++; continue; }
                    else if (u == "END" && blocos > 0) { Fecha(); saida.Append("END IF;\n"); blocos--; continue; }
                    else if (!emCond && (u == "UPDATE" || u == "DELETE" || u == "INSERT" || u == "ALTER" || u == "CREATE"
                             || u == "SELECT" && !Regex.IsMatch(atual.ToString(), @"^\s*INSERT\b", I))) Fecha();
                }
                atual.Append(w);
            }
            Fecha();
            return temIf ? "DO $$BEGIN\n" + saida + "END$$" : saida.ToString();
        }

        static string Instrucao(string t)
        {
            var top = Regex.Match(t, @"^SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", I);
            if (top.Success) t = "SELECT " + top.Groups[1].Value + t.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            // UPDATE T SET ... FROM T INNER JOIN X ON c [WHERE w]  ->  UPDATE T SET ... FROM X WHERE c [AND (w)]
            var up = Regex.Match(t, @"^UPDATE\s+(\S+)\s+SET\s+(.*?)\s+FROM\s+(\S+)\s+INNER\s+JOIN\s+(.*?)\s+ON\s+(.*?)(?:\s+WHERE\s+(.*))?$", I);
            if (up.Success && string.Equals(up.Groups[1].Value, up.Groups[3].Value, StringComparison.OrdinalIgnoreCase))
                t = $"UPDATE {up.Groups[1].Value} SET {up.Groups[2].Value} FROM {up.Groups[4].Value} WHERE {up.Groups[5].Value}"
                    + (up.Groups[6].Success ? $" AND ({up.Groups[6].Value})" : "");
            return t;
        }
    }
}

namespace StdBE100
{
    /// <summary>The rows of a query, read with a cursor (NoInicio/NoFim/Seguinte/Valor).</summary>
    public class StdBELista
    {
        internal readonly List<string> Colunas = new List<string>();
        internal readonly List<object[]> Linhas = new List<object[]>();
        int pos;

        public void NoInicio() => pos = 0;
        public bool NoFim() => pos >= Linhas.Count;
        public void Seguinte() => pos++;
        public object Valor(int coluna) => Linhas[pos][coluna];
        public object Valor(string coluna)
        {
            int i = Colunas.FindIndex(c => string.Equals(c, coluna, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new ArgumentException("A coluna '" + coluna + "' não existe na lista.");
            return Linhas[pos][i];
        }
    }

    public class StdBECampo
    {
        public string Nome { get; set; }
        public object Valor { get; set; }
        internal bool Chave;
    }

    public class StdBECampos : List<StdBECampo> { }

    public class StdBETipos
    {
        public enum EnumTpQuery { tpInsert, tpUpdate }
    }

    /// <summary>A row to write into a table (Plataforma.ExecSql.Executa).</summary>
    public class StdBEExecSql
    {
        internal readonly StdBECampos Campos = new StdBECampos();
        public string Tabela { get; set; }
        public StdBETipos.EnumTpQuery tpQuery { get; set; }
        public void AddCampo(string Nome, object Valor, bool Chave = false) => Campos.Add(new StdBECampo { Nome = Nome, Valor = Valor, Chave = Chave });
    }
}
