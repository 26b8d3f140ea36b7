/*
 * Holds one shared ERP engine reference and offers loose value conversions, SQL execution and a
 * first-value query for the rest of the extension. Inicializa must run first, because ExecutaSql,
 * CriaCamposBD and DaValorAtributo all reach the database through the static Motor field, which
 * stays null until then. ExecutaSql flattens its text with Transform, passes the result to
 * Extensions.DaLogFx and then runs it through Motor.DSO. CriaCamposBD sends a long series of
 * statements through ExecutaSql. Together they add CDU_ columns to existing ERP tables, register
 * those columns in StdCamposVar and create the TDU_SyncWordpress and TDU_ConfigWordpress tables.
 * Each statement is wrapped in an existence check, so a rerun skips steps whose target is already
 * there.
 */
using ErpBS100;
using Microsoft.Win32;
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;

namespace Drarotro.Wordpress.Extensibility
{
    /// <summary>
    /// Every member is static and the only state is Motor, so the class acts as a single
    /// process-wide gateway to the engine.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Engine used by every member that touches the database. Because it is static, one
        /// Inicializa call serves all callers, and a later call replaces it for everyone. Until it
        /// is set, it is null and any database method fails with a NullReferenceException.
        /// </summary>
        static ErpBS100.ErpBS Motor;

        /// <summary>
        /// Stores the engine as given, with no check, so passing null leaves the class as if
        /// Inicializa had never been called.
        /// </summary>
        public static void Inicializa(ErpBS MotorBE)
        {
            Utils.Motor = MotorBE;
        }

        /// <summary>
        /// Turns any value into a trimmed string; for example, FStr("  ab ") gives "ab" and
        /// FStr(12) gives "12".
        /// </summary>
        public static String FStr(dynamic varValor)
        {
            // Concatenating with an empty string turns null into "" instead of throwing and turns
            // other values into their ToString text, so the Convert call below always receives a
            // string.
            varValor = "" + varValor;
            String _valor = Convert.ToString(varValor);
            // Trim drops leading and trailing whitespace, which includes tabs and line breaks at
            // the ends of the text.
            return _valor.Trim();
        }

        /// <summary>
        /// Returns a double from a string or a numeric value. Text that does not parse yields 0
        /// instead of an error.
        /// </summary>
        public static double FDbl(dynamic varValor)
        {
            double _valor = 0.0;
            try
            {
                // Because varValor is dynamic, the overload is chosen at run time. A string
                // reaches double.TryParse(string, out double) and leaves 0 on failure, so "abc"
                // gives 0 with no exception. A non-string such as an int matches no overload,
                // raises a binder exception and moves to the catch.
                double.TryParse(varValor, out _valor);
            }
            catch
            {
                // Reached for non-string values, where Convert handles numerics: an int 7 gives
                // 7.0 and a decimal 2.5m gives 2.5. A value Convert cannot handle throws from
                // here, and that exception is not caught.
                _valor = Convert.ToDouble(varValor);
            }
            return _valor;
        }

        /// <summary>
        /// Unlike FDbl and FInt, there is no parse-then-fallback step. The Convert overload is
        /// picked from the runtime type, so a non-numeric string throws FormatException.
        /// </summary>
        public static float FSng(dynamic varValor)
        {
            return Convert.ToSingle(varValor);
        }

        /// <summary>
        /// Uses the same two-stage scheme as FDbl, for int: strings go through int.TryParse and
        /// anything else goes through Convert.ToInt32.
        /// </summary>
        public static int FInt(dynamic varValor)
        {
            int _valor = 0;
            try
            {
                // A string that is not a plain integer, such as "4.2" or "abc", leaves 0. Text
                // beyond the int range also gives 0, because TryParse reports failure rather than
                // overflowing.
                int.TryParse(varValor, out _valor);
            }
            catch
            {
                // Numeric values land here. Convert.ToInt32 rounds doubles to the nearest integer
                // with ties to even, so 4.6 gives 5 and 4.5 gives 4. A double outside the int
                // range throws OverflowException.
                _valor = Convert.ToInt32(varValor);
            }
            return _valor;
        }

        /// <summary>
        /// Calls Convert.ToInt64 directly with no fallback. Doubles are rounded with ties to even,
        /// as in FInt's catch branch, and an unparsable string throws.
        /// </summary>
        public static long FLng(dynamic varValor)
        {
            return Convert.ToInt64(varValor);
        }

        /// <summary>
        /// Returns a DateTime from a string or a date value. A string that cannot be read gives
        /// DateTime.MinValue, which is also the starting value of ticks 0.
        /// </summary>
        public static DateTime FData(dynamic varValor)
        {
            DateTime _valor = new DateTime(0);
            try
            {
                // String input is read with the current culture's date formats, so the same text
                // can parse differently under other regional settings. A DateTime argument does
                // not bind to this overload and moves to the catch.
                DateTime.TryParse(varValor, out _valor);
            }
            catch
            {
                // Convert.ToDateTime returns DateTime values as they are. Numeric types throw
                // InvalidCastException here, and that exception is not caught.
                _valor = Convert.ToDateTime(varValor);
            }
            return _valor;
        }

        /// <summary>
        /// Returns a bool. Only "true" or "false" text parses, in any case and with surrounding
        /// spaces allowed; any other string gives false.
        /// </summary>
        public static Boolean FBool(dynamic varValor)
        {
            bool _valor = false;
            try
            {
                // A non-string argument finds no bool.TryParse overload at run time and throws,
                // which sends control to Convert.ToBoolean below.
                bool.TryParse(varValor, out _valor);
            }
            catch
            {
                // Convert.ToBoolean treats any non-zero number as true, so 1 or -3 give true and 0
                // gives false.
                _valor = Convert.ToBoolean(varValor);
            }
            return _valor;
        }

        /// <summary>
        /// Runs one SQL batch on the engine after flattening it with Transform. Nothing here
        /// catches, so an exception from DaLogFx or ExecuteSQL goes straight to the caller.
        /// </summary>
        public static void ExecutaSql(string sql)
        {
            string strsql = Transform(sql);
            // The text handed to DaLogFx is the same flattened string that runs next, so what it
            // receives matches what reaches the database.
            Drarotro.Wordpress.Extensibility.Extensions.DaLogFx(strsql);
            Motor.DSO.ExecuteSQL(strsql);
        }

        /// <summary>
        /// Deletes carriage returns, line feeds and tabs and keeps every other character, including
        /// spaces. Because nothing replaces the removed characters, SQL sent this way must separate
        /// its tokens with spaces: "ADD\nCOL" would become "ADDCOL". Characters inside quoted SQL
        /// literals are removed as well.
        /// </summary>
        public static string Transform(string data)
        {
            String fixedData = data;
            fixedData = fixedData.Replace("\r", "");
            fixedData = fixedData.Replace("\n", "");
            fixedData = fixedData.Replace("\t", "");
            return fixedData;
        }

        /// <summary>
        /// Adds the integration columns, registers them in StdCamposVar and creates the two TDU_
        /// tables, with one ExecutaSql call per statement. The steps run in the written order, and
        /// if any call throws, the remaining steps do not run.
        /// </summary>
        public static void CriaCamposBD()
        {
            // This marker goes to DaLogFx directly, apart from the per-statement text that
            // ExecutaSql passes to it.
            Drarotro.Wordpress.Extensibility.Extensions.DaLogFx("CriaCamposBD");

            String strBD;
            //**********Artigos
            strBD = "";
            // Column-add pattern used throughout: the ALTER runs only when STD_FieldExists returns
            // 0 for that table and column. Each fragment ends with a space because Transform later
            // drops the tab, and nothing else would separate "BEGIN" from "ALTER".
            strBD += "IF (dbo.STD_FieldExists('Artigo', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Artigo ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            // This must run before the StdCamposVar block below, which only inserts when the
            // column already exists.
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            // Registration template repeated text for text for each registered field below. Every
            // fragment starts with Environment.NewLine, which Transform strips, and ends with a
            // space that keeps the keywords apart. Placeholders are {0} table, {1} column, {2}
            // Descricao, {3} Texto and {4} ValorDefeito.
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            // The NOT EXISTS test on Tabela and Campo stops a second run from adding a duplicate
            // row for the same field.
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            // Ordem takes the next number for that table. With existing rows ordered 1, 2 and 5,
            // the new row gets 6; with no rows, COALESCE turns the null maximum into 0, giving 1.
            // {0} to {3} sit inside quotes without escaping, so their values must not contain a
            // single quote, while {4} is unquoted and must be a SQL literal such as 0.
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            // Fills the template for Artigo.CDU_IDWordpress. string.Format would throw
            // FormatException if the template ever gained a literal brace, since none are escaped.
            strBD = string.Format(strBD,"Artigo", "CDU_IDWordpress", "Identificador do Artigo em WordPress","ID WordPress",0);
            ExecutaSql(strBD);

            strBD = "";
            // The export flag is a nullable BIT with no default, so rows that existed before the
            // ALTER read NULL rather than 0 until they are set.
            strBD += "IF (dbo.STD_FieldExists('Artigo', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Artigo ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            // Every table with an export flag registers it with this same Descricao and Texto
            // pair.
            strBD = string.Format(strBD,"Artigo", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress",0);
            ExecutaSql(strBD);

            //**********Documentos (Encomendas)

            strBD = "";
            // Documents get only the ID column and its registration, with no export flag.
            strBD += "IF (dbo.STD_FieldExists('CabecDoc', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE CabecDoc ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "CabecDoc", "CDU_IDWordpress", "Identificador do Documento em WordPress", "ID WordPress",0);
            ExecutaSql(strBD);

            //**********Cliente
            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Clientes', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Clientes ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,"Clientes", "CDU_IDWordpress", "Identificador do Cliente em WordPress", "ID WordPress" ,0);
            ExecutaSql(strBD);

            strBD = "";
            // The password column is added to Clientes as a column only, with no StdCamposVar
            // block following it.
            strBD += "IF (dbo.STD_FieldExists('Clientes', 'CDU_PasswordWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Clientes ADD CDU_PasswordWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Clientes', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Clientes ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Clientes", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress" ,0);
            ExecutaSql(strBD);

            //**********Fornecedor
            strBD = "";
            // EntidadesExternas repeats the Clientes set: ID, password and export flag, with the
            // ID and flag registered.
            strBD += "IF (dbo.STD_FieldExists('EntidadesExternas', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE EntidadesExternas ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "EntidadesExternas", "CDU_IDWordpress", "Identificador da Entidade Externa em WordPress", "ID WordPress",0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('EntidadesExternas', 'CDU_PasswordWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE EntidadesExternas ADD CDU_PasswordWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('EntidadesExternas', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE EntidadesExternas ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,"EntidadesExternas", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress",0);
            ExecutaSql(strBD);

            //*******Tabela de Integração
            strBD = "";
            // The sync table is created only when STD_TableExists returns 0, so an existing table
            // keeps its rows and layout.
            strBD += "IF (dbo.STD_TableExists('TDU_SyncWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += " ";
            strBD += "\tCREATE TABLE [dbo].[TDU_SyncWordpress]( ";
            // CDU_ID is filled by NEWID() whenever an insert leaves it out, so callers need not
            // supply a uniqueidentifier.
            strBD += "\t\t[CDU_ID] [uniqueidentifier] NOT NULL DEFAULT NEWID(), ";
            strBD += "\t\t[CDU_Tabela] nvarchar(50) NULL, ";
            strBD += "\t\t[CDU_Codigo] nvarchar(50) NULL, ";
            strBD += "\t\t[CDU_VersaoUltAct] nvarchar(50) NULL ";
            strBD += "\t) ON [PRIMARY] ";
            strBD += " ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Anexos (link para imagens da web)
            strBD = "";
            // Anexos columns are NVARCHAR(MAX), unlike the NVARCHAR(100) ID columns elsewhere, so
            // long link text fits.
            strBD += "IF (dbo.STD_FieldExists('Anexos', 'CDU_LinkWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Anexos ADD CDU_LinkWordpress NVARCHAR(MAX) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,"Anexos", "CDU_LinkWordpress", "Link do Anexo no WordPress", "Link WordPress", 0);
            ExecutaSql(strBD);

            //ID do anexo na WEB
            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Anexos', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Anexos ADD CDU_IDWordpress NVARCHAR(MAX) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Anexos", "CDU_IDWordpress", "Identificador do Anexo em WordPress", "ID WordPress" ,0);
            ExecutaSql(strBD);

            //**********Familia
            strBD = "";
            // Familias, SubFamilias, Marcas and Modelos each follow the same four steps: ID
            // column, its registration, BIT export flag, its registration. Each registration must
            // stay after the ALTER of the column it describes.
            strBD += "IF (dbo.STD_FieldExists('Familias', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Familias ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Familias", "CDU_IDWordpress", "Identificador da Família em WordPress","ID WordPress", 0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Familias', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Familias ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,  "Familias", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress", 0);
            ExecutaSql(strBD);

            //**********SubFamilia
            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('SubFamilias', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE SubFamilias ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "SubFamilias", "CDU_IDWordpress", "Identificador da SubFamília em WordPress", "ID WordPress", 0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('SubFamilias', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE SubFamilias ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,  "SubFamilias", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress", 0);
            ExecutaSql(strBD);

            //**********Marca
            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Marcas', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Marcas ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Marcas", "CDU_IDWordpress", "Identificador da Marca em WordPress", "ID WordPress", 0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Marcas', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Marcas ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,  "Marcas", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress" ,0);
            ExecutaSql(strBD);

            //**********Modelo
            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Modelos', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Modelos ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Modelos", "CDU_IDWordpress", "Identificador do Modelo em WordPress", "ID WordPress", 0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Modelos', 'CDU_ExportaWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Modelos ADD CDU_ExportaWordpress BIT NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,  "Modelos", "CDU_ExportaWordpress", "Exportar para WordPress", "Exporta WordPress", 0);
            ExecutaSql(strBD);

            //**********Iva
            strBD = "";
            // Iva has no export flag; instead it gets a second ID column, CDU_IDWordpressClass,
            // registered with its own description.
            strBD += "IF (dbo.STD_FieldExists('Iva', 'CDU_IDWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Iva ADD CDU_IDWordpress NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD,"Iva", "CDU_IDWordpress", "Identificador da Taxa de Iva em WordPress", "ID WordPress", 0);
            ExecutaSql(strBD);

            strBD = "";
            strBD += "IF (dbo.STD_FieldExists('Iva', 'CDU_IDWordpressClass') = 0) ";
            strBD += "BEGIN ";
            strBD += "\tALTER TABLE Iva ADD CDU_IDWordpressClass NVARCHAR(100) NULL ";
            strBD += "END ";
            ExecutaSql(strBD);

            //Campo Livre e Log
            strBD = "";
            strBD += "" + Environment.NewLine + "IF (dbo.STD_FieldExists('{0}','{1}')=1) ";
            strBD += "" + Environment.NewLine + "BEGIN ";
            strBD += "" + Environment.NewLine + " IF NOT EXISTS (Select Campo FROM StdCamposVar WITH (NOLOCK) where Tabela='{0}' and Campo='{1}' ) ";
            strBD += "" + Environment.NewLine + " BEGIN ";
            strBD += "" + Environment.NewLine + "\t    INSERT INTO [StdCamposVar](Tabela,Campo,Descricao,Query,Texto,Visivel,Ordem,ValorDefeito,ExportarTTE)";
            strBD += "" + Environment.NewLine + "\t    VALUES ('{0}','{1}','{2}','','{3}',1, (SELECT COALESCE(Max(Ordem), 0) + 1 FROM   StdCamposVar WHERE  Tabela = '{0}'),{4},0)";
            strBD += "" + Environment.NewLine + " END ";
            strBD += "" + Environment.NewLine + "END ";

            strBD = string.Format(strBD, "Iva", "CDU_IDWordpressClass", "Identificador da Classe da Taxa de Iva em WordPress", "ID Classe WordPress", 0);
            ExecutaSql(strBD);

            //*******Tabela de configurações
            strBD = "";
            // The configuration table and its seed row are created together, and only when
            // STD_TableExists returns 0.
            strBD += "IF (dbo.STD_TableExists('TDU_ConfigWordpress') = 0) ";
            strBD += "BEGIN ";
            strBD += " ";
            strBD += "\tCREATE TABLE [dbo].[TDU_ConfigWordpress]( ";
            strBD += "\t\t[CDU_ID] [uniqueidentifier] NOT NULL DEFAULT NEWID(), ";
            strBD += "\t\t[CDU_SiteURL] nvarchar(255) NULL, ";
            strBD += "\t\t[CDU_WooCommerceKey] nvarchar(255) NULL, ";
            strBD += "\t\t[CDU_WooCommerceSecret] nvarchar(255) NULL, ";
            strBD += "\t\t[CDU_LoginWordPress] nvarchar(255) NULL, ";
            strBD += "\t\t[CDU_PasswordWordPress] nvarchar(255) NULL, ";
            strBD += "\t\t[CDU_TabelaPVP] nvarchar(50) NULL, ";
            strBD += "\t\t[CDU_TabelaPVPPromocao] nvarchar(50) NULL, ";
            // These three BIT settings default to 0 when an insert omits them, so the seed row
            // below starts with all three at 0.
            strBD += "\t\t[CDU_UtilizaIdiomas] bit NULL DEFAULT (0), ";
            strBD += "\t\t[CDU_IntegraStocks] bit NULL DEFAULT (0), ";
            strBD += "\t\t[CDU_IntegraTaxasIva] bit NULL DEFAULT (0), ";
            strBD += "\t\t[CDU_TipoDocEncomenda] nvarchar(50) NULL, ";
            strBD += "\t\t[CDU_SerieDocEncomenda] nvarchar(50) NULL ";
            strBD += "\t) ON [PRIMARY] ";
            strBD += " ";
            // The seed insert sits inside the same IF block as CREATE TABLE, so the single default
            // row with PVP1 and PVP2 is written only when the table is created, and reruns add no
            // further rows.
            strBD += " INSERT INTO TDU_ConfigWordpress (CDU_TabelaPVP, CDU_TabelaPVPPromocao) Values ('PVP1', 'PVP2')";
            strBD += " ";
            strBD += "END ";
            ExecutaSql(strBD);


        }

        /// <summary>
        /// Returns the first column of the first row of a query as a string, or "" when the result
        /// has no rows.
        /// </summary>
        public static string DaValorAtributo(string sql)
        {
            string strDev = "";
            // Unlike ExecutaSql, the text goes to Motor.Consulta as given, neither flattened by
            // Transform nor passed to DaLogFx.
            StdBE100.StdBELista objListaCons = Motor.Consulta(sql);
            // Moves to the start of the list before the NoFim test, so the loop begins at the
            // first row.
            objListaCons.NoInicio();
            while (objListaCons.NoFim() == false)
            {
                strDev = objListaCons.Valor(0).ToString();
                // The break makes the loop act as a single if: only the first row is read, however
                // many the query returns.
                break;
            }
            return strDev;
        }


    }
}
