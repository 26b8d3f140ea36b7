using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ErpBS100;
using Npgsql;

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // Apoio aos testes: a base de dados do ERP, os controlos das janelas e as respostas às janelas que abrem.
    static class Apoio
    {
        public static readonly string Raiz = ProcuraRaiz(AppDomain.CurrentDomain.BaseDirectory);
        public const string BD = "erp_testes";
        public const string Ligacao = "Host=127.0.0.1;Username=postgres;Database=" + BD;

        static string ProcuraRaiz(string pasta) => Directory.Exists(Path.Combine(pasta, "stubs")) ? pasta : ProcuraRaiz(Path.GetDirectoryName(pasta.TrimEnd('/')));

        // Recria a base de dados (stubs/Erp/pg.sh), corre nela o SQL dado e abre o motor do ERP sobre ela.
        public static ErpBS NovaBaseDados(string dados = "")
        {
            Corre("bash", Path.Combine(Raiz, "stubs/Erp/pg.sh") + " " + BD);
            NpgsqlConnection.ClearAllPools();
            if (dados.Length > 0) Sql(dados);
            return new ErpBS(Ligacao);
        }

        public static void Corre(string programa, string argumentos)
        {
            var p = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardError = true });
            string erro = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception(programa + " " + argumentos + ": " + erro);
        }

        public static void Sql(string sql)
        {
            using (var cn = new NpgsqlConnection(Ligacao))
            {
                cn.Open();
                using (var c = new NpgsqlCommand(sql, cn)) c.ExecuteNonQuery();
            }
        }

        public static List<object[]> Linhas(string sql)
        {
            var linhas = new List<object[]>();
            using (var cn = new NpgsqlConnection(Ligacao))
            {
                cn.Open();
                using (var c = new NpgsqlCommand(sql, cn))
                using (var r = c.ExecuteReader())
                    while (r.Read())
                    {
                        var v = new object[r.FieldCount];
                        r.GetValues(v);
                        linhas.Add(v);
                    }
            }
            return linhas;
        }

        public static object Valor(string sql) => Linhas(sql).FirstOrDefault()?[0];

        public static T Campo<T>(object objeto, string nome) =>
            (T)objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);

        public static object Chama(object objeto, string metodo, params object[] argumentos) =>
            objeto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(objeto, argumentos);

        public static void Clica(object janela, string botao) => Campo<Button>(janela, botao).PerformClick();

        public static string[] Grelha(object janela, string nome) =>
            Campo<DataGridView>(janela, nome).Rows.Cast<DataGridViewRow>().Where(l => !l.IsNewRow).Select(l => string.Join("|", l.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

        // Passos por ordem: cada um espera pela janela que aceita e faz o que o utilizador faria nela.
        class Passo { public Func<Form, bool> Aceita; public Action<Form> Faz; }
        static readonly List<Passo> Passos = new List<Passo>();
        static Timer Relogio;
        public static readonly List<string> Mensagens = new List<string>();

        public static void Quando<T>(Action<T> faz) where T : Form => Acrescenta(new Passo { Aceita = f => f is T, Faz = f => faz((T)f) });

        // Responde à próxima caixa de mensagem com o botão dado ("Yes", "No", "OK") e guarda o texto que mostrou.
        public static void Responde(string botao) => Acrescenta(new Passo
        {
            Aceita = f => f.GetType().Name == "MessageBoxForm",
            Faz = f =>
            {
                Mensagens.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                f.Controls.OfType<Button>().First(b => b.Text == botao).PerformClick();
            }
        });

        public static int PassosPorFazer => Passos.Count;

        static void Acrescenta(Passo passo)
        {
            Passos.Add(passo);
            if (Relogio != null) return;
            Relogio = new Timer { Interval = 100 };
            Relogio.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList())
                {
                    if (Passos.Count == 0 || !Passos[0].Aceita(f)) continue;
                    var p = Passos[0];
                    Passos.RemoveAt(0);
                    p.Faz(f);
                    return;
                }
            };
            Relogio.Start();
        }

        // Mostra a janela sem a deixar à espera (como o ERP a mostraria) e processa as mensagens pendentes.
        public static void Espera(Func<bool> ate, int segundos = 30)
        {
            var fim = DateTime.Now.AddSeconds(segundos);
            while (!ate() && DateTime.Now < fim) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }
    }
}
