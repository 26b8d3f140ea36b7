/*
 * Test support for the ERP plug-in. NovaBaseDados recreates a PostgreSQL database by running a
 * shell script, optionally loads SQL into it with Npgsql, and opens the ERP engine on the same
 * connection string. Reflection helpers read the private fields of windows and call their private
 * methods. Dialogs that a test opens are answered by a WinForms timer, which matches each visible
 * form against a queue of steps taken in order. Loja starts a shop server and an FTP server as
 * child processes, waits until their ports accept connections, reads and posts shop data over
 * HTTP, and kills both on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ErpBS100;
using Npgsql;

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // Apoio aos testes: a base de dados do ERP, os controlos das janelas e as respostas às janelas que abrem.
    static class Apoio
    {
        public static readonly string Raiz = ProcuraRaiz(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// The database name comes from ERP_TESTES. Ligacao is shared by Sql, Linhas and the
        /// engine, so all of them see the same data.
        /// </summary>
        public static readonly string BD = Environment.GetEnvironmentVariable("ERP_TESTES") ?? "erp_testes";
        public static readonly string Ligacao = "Host=127.0.0.1;Username=postgres;Database=" + BD;

        /// <summary>
        /// TrimEnd matters because GetDirectoryName("/a/b/bin/") returns "/a/b/bin", which would
        /// loop forever, while "/a/b/bin" climbs to "/a/b".
        /// </summary>
        static string ProcuraRaiz(string pasta) => Directory.Exists(Path.Combine(pasta, "stubs")) ? pasta : ProcuraRaiz(Path.GetDirectoryName(pasta.TrimEnd('/')));

        // Recria a base de dados (stubs/Erp/pg.sh), corre nela o SQL dado e abre o motor do ERP sobre ela.
        public static ErpBS NovaBaseDados(string dados = "")
        {
            Corre("bash", Path.Combine(Raiz, "stubs/Erp/pg.sh") + " " + BD);
            // Pooled connections opened before the script ran would otherwise be handed out again
            // against the recreated database.
            NpgsqlConnection.ClearAllPools();
            if (dados.Length > 0) Sql(dados);
            // The timer is started even with no step queued, so a message box nobody expected is
            // still answered rather than blocking the test.
            Vigia();
            return new ErpBS(Ligacao);
        }

        public static void Corre(string programa, string argumentos)
        {
            var p = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before WaitForExit, so a child that fills the pipe
            // cannot block while this process waits for it.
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

        /// <summary>
        /// Returns null when there are no rows, and DBNull.Value when the first column is SQL null.
        /// </summary>
        public static object Valor(string sql) => Linhas(sql).FirstOrDefault()?[0];

        /// <summary>
        /// Only fields declared on the runtime type are searched. When the name is not found,
        /// GetField gives null and the call throws.
        /// </summary>
        public static T Campo<T>(object objeto, string nome) =>
            (T)objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);

        public static object Chama(object objeto, string metodo, params object[] argumentos) =>
            objeto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(objeto, argumentos);

        public static void Clica(object janela, string botao) => Campo<Button>(janela, botao).PerformClick();

        /// <summary>
        /// Each row that is not the new-row placeholder becomes its cell values joined with "|".
        /// For example, cells "A1", 2 and null give "A1|2|".
        /// </summary>
        public static string[] Grelha(object janela, string nome) =>
            Campo<DataGridView>(janela, nome).Rows.Cast<DataGridViewRow>().Where(l => !l.IsNewRow).Select(l => string.Join("|", l.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

        // Passos por ordem: cada um espera pela janela que aceita e faz o que o utilizador faria nela.
        class Passo { public Func<Form, bool> Aceita; public Action<Form> Faz; }
        /// <summary>
        /// Only Passos[0] is ever tried, so steps must be queued in the order their windows will
        /// appear.
        /// </summary>
        static readonly List<Passo> Passos = new List<Passo>();
        static Timer Relogio;
        public static readonly List<string> Mensagens = new List<string>();

        /// <summary>
        /// Accepts a form of type T or of any type derived from it.
        /// </summary>
        public static void Quando<T>(Action<T> faz) where T : Form => Acrescenta(new Passo { Aceita = f => f is T, Faz = f => faz((T)f) });

        // Responde à próxima caixa de mensagem com o botão dado ("Yes", "No", "OK") e guarda o texto que mostrou.
        public static void Responde(string botao) => Acrescenta(new Passo
        {
            Aceita = f => f.GetType().Name == "MessageBoxForm",
            Faz = f =>
            {
                // The text is read from a non-public field of the box before the click. First
                // throws if no button carries the given text.
                Mensagens.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                f.Controls.OfType<Button>().First(b => b.Text == botao).PerformClick();
            }
        });

        public static int PassosPorFazer => Passos.Count;

        public static Process Inicia(string programa, string argumentos, int porta)
        {
            var p = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false });
            // 100 attempts 100 ms apart give the server about ten seconds to start listening.
            for (int i = 0; i < 100; i++)
            {
                // The TcpClient constructor connects, so reaching Close means the port is
                // listening.
                try { new TcpClient("127.0.0.1", porta).Close(); return p; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            throw new Exception(programa + " " + argumentos + " não abriu a porta " + porta);
        }

        static void Acrescenta(Passo passo)
        {
            Passos.Add(passo);
            Vigia();
        }

        static void Vigia()
        {
            // One timer serves the whole test run; later calls only return.
            if (Relogio != null) return;
            Relogio = new Timer { Interval = 100 };
            Relogio.Tick += (s, e) =>
            {
                // OpenForms lists windows in opening order, so Reverse checks the newest visible
                // one first. At most one form is handled per tick.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList())
                {
                    // Uma pergunta que o teste não previu: o utilizador diz que não (ou OK), e fica registada.
                    if (Passos.Count == 0 && f.GetType().Name == "MessageBoxForm")
                    {
                        // The "?" prefix marks in Mensagens the boxes that no step expected.
                        Mensagens.Add("?" + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        f.Controls.OfType<Button>().First(b => b.Text == "No" || b.Text == "OK").PerformClick();
                        return;
                    }
                    if (Passos.Count == 0 || !Passos[0].Aceita(f)) continue;
                    var p = Passos[0];
                    // The step is removed before Faz runs. If Faz opens a modal window, the ticks
                    // fired inside its message loop then already see the next step.
                    Passos.RemoveAt(0);
                    p.Faz(f);
                    return;
                }
            };
            Relogio.Start();
        }
    }

    // A loja (stubs/shop/server.py, porta 8089) e um FTP para as imagens (porta 2121), enquanto o teste corre.
    sealed class Loja : IDisposable
    {
        public const string Url = "http://127.0.0.1:8089/";
        /// <summary>
        /// Each Loja gets its own folder, so the orders file and the FTP root are never shared
        /// between runs.
        /// </summary>
        public readonly string Pasta = Path.Combine(Path.GetTempPath(), "loja-" + Guid.NewGuid().ToString("N"));
        readonly Process Servidor, Ftp;

        public Loja(string encomendas = "[]")
        {
            Directory.CreateDirectory(Path.Combine(Pasta, "ftp"));
            // The orders JSON must exist before the server starts, because it is passed to it with
            // --orders.
            File.WriteAllText(Path.Combine(Pasta, "encomendas.json"), encomendas);
            Servidor = Apoio.Inicia("python3", Path.Combine(Apoio.Raiz, "stubs/shop/server.py") + " 8089 --orders " + Pasta + "/encomendas.json --media " + Pasta + "/media", 8089);
            // The FTP server gets write access rooted at the ftp subfolder, under the login given
            // on this line.
            Ftp = Apoio.Inicia("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 2121 -w -d " + Pasta + "/ftp -u loja -P segredo", 2121);
        }

        // O que a loja tem de um recurso ("products", "product_categories", ...).
        public List<Dictionary<string, object>> Lista(string recurso)
        {
            using (var Cliente = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                // _state answers one JSON object mapping each resource name to an array. A
                // resource name it lacks makes the indexer throw.
                var Estado = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(Cliente.DownloadString(Url + "_state"));
                return ((object[])Estado[recurso]).Cast<Dictionary<string, object>>().ToList();
            }
        }

        // Põe na loja o que um cliente da API lá poria (POST a wc-api/v3/recurso, com a chave da loja).
        public void Cria(string recurso, string json)
        {
            using (var Cliente = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                Cliente.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("ck_test:cs_test"));
                Cliente.Headers["Content-Type"] = "application/json";
                // UploadString sends a POST when no method is given.
                Cliente.UploadString(Url + "wc-api/v3/" + recurso, json);
            }
        }

        public void Dispose()
        {
            // Both processes are killed and waited for, so ports 8089 and 2121 are free before the
            // next Loja starts.
            foreach (var p in new[] { Servidor, Ftp }) { p.Kill(); p.WaitForExit(); }
        }
    }
}
