/*
 * Checks the helper rules the integrations depend on: reading store error replies, converting form
 * values, the OAuth signing helpers, and FTP upload failures. Parallel test runs are disabled for
 * the whole assembly because the tests share static integration data, a database and fixed local
 * ports.
 */
using System;
using System.IO;
using Drarotro.Wordpress.Extensibility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // Regras de Common.cs e Utils.cs em que assentam as integrações.
    public class RegrasTests
    {
        [Fact]
        public void TrataErro_DevolveAMensagemDoErroDaLojaOuOTextoTalComoVeio()
        {
            // The reply wraps a JSON errors array, and TrataErro returns that error's message.
            // Text that is not in this shape is returned as it is.
            string Resposta = "(Erro: {\"errors\":[{\"code\":\"woocommerce_api_product_sku_already_exists\",\"message\":\"O SKU já existe\"}]})";
            Assert.Equal("O SKU já existe", Common.TrataErro(Resposta));
            Assert.Equal("Ligação recusada", Common.TrataErro("Ligação recusada"));
        }

        [Fact]
        public void Conversoes_TratamOsValoresQueOsFormulariosPassam()
        {
            // FBool is true for the string "True", a bool true or the number 1, but false for the
            // string "1". FDbl returns 0 for text that cannot be parsed.
            Assert.Equal("", Utils.FStr(null));
            Assert.Equal("PVP1", Utils.FStr(" PVP1 "));
            Assert.True(Utils.FBool("True"));
            Assert.False(Utils.FBool("1"));
            Assert.True(Utils.FBool(true));
            Assert.True(Utils.FBool(1));
            Assert.Equal(0.0, Utils.FDbl("abc"));
            Assert.Equal(23.0, Utils.FDbl(23m));
            Assert.Equal(7, Utils.FInt("7"));
        }

        [Fact]
        public void AssinaturaOAuth_UsaHmacSha256EmBase64ENonceSha1()
        {
            // RFC 4231, caso 2.
            Assert.Equal("W9zBRr9gdU5qBCQmCJV1x1oAPwidJzmDnexYuWTsOEM=", Common.GetSHA256("Jefe", "what do ya want for nothing?"));
            // The SHA1 result is lowercase hex, while the SHA256 result is Base64.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Common.GetSHA1("abc"));
            Assert.Matches(@"^\d{10}$", Common.GetUnixTime(false));
            // With true, the result is a fraction with eight decimals, a space, then ten-digit
            // seconds.
            Assert.Matches(@"^0\.\d{8} \d{10}$", Common.GetUnixTime(true));
        }

        [Fact]
        public void EnvioPorFTP_RecusaNaRespostaFinalDevolveOErro()
        {
            // A unique temp folder keeps runs from seeing each other's files.
            string Pasta = Path.Combine(Path.GetTempPath(), "ftp-recusa-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Pasta);
            File.WriteAllText(Path.Combine(Pasta, "vendaslojas.xml"), "<vendas/>");
            var Servidor = Apoio.Inicia("/usr/bin/python3", Path.Combine(Apoio.Raiz, "tests/ftp_recusa.py") + " 2122 " + Pasta, 2122);
            try
            {
                // DefineFTP is called on a new instance, but the upload is static, so the shared
                // data object is reset before the FTP settings are written into it.
                IntegrationService.clsDadosWordPress = new Globals.Wordpress();
                new IntegrationService().DefineFTP("ftp://127.0.0.1:2122", "u", "p", "");
                // The local script refuses at the final reply, and the upload must report this as
                // a returned error string instead of throwing.
                Assert.StartsWith("Erro ao enviar Vendas - ", Common.UploadLargeFiletoFTP(Path.Combine(Pasta, "vendaslojas.xml"), "recebido.xml"));
            }
            finally { Servidor.Kill(); Servidor.WaitForExit(); }
        }
    }
}
