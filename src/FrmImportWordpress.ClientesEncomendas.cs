/*
 * Keeps an ERP company and a WooCommerce site in step through the ERP engine held in Motor and the
 * settings in clsDadosWordpress. Articles no longer flagged for export are deleted from the site
 * and their stored site ID is reset. Customers flagged for export are pushed as site customers,
 * and site orders not yet imported become sales documents. All site traffic goes through
 * SendHttpClientRequest, which returns the reply text or null after logging the error, and
 * progress and failures are written with DaLog rather than stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Net.Security;

using StdBE100;
using StdPlatBS100;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        #region ARTIGOS
        /// <summary>
        /// Removes from the site every article still holding a site ID but no longer marked for
        /// export, then clears that ID. The query uses isnull(...,'0')&lt;&gt;'0', so rows with a
        /// null ID or an ID of '0' are left out. The delete runs before the update. If the delete
        /// throws, the ID is kept, the rethrow ends the loop, and the exception passes to the
        /// caller.
        /// </summary>
        private void EliminaArtigosIntegrados()
        {
            string Query = "";
            string ArtigoID = "";
            string WordPressID = "";

            // This start message is logged even when no article qualifies; the removal messages
            // below appear only if the list is not empty.
            DaLog(" ***************** Sincronização de Artigos - Iniciada ***************** ");

            Query = " ";
            Query += " select Artigo, isnull(Artigo.CDU_IDWORDPRESS,'') as ID";
            Query += " from Artigo WITH (NOLOCK)";
            Query += " Where 1=1";
            Query += " AND isnull(Artigo.CDU_ExportaWordpress,0)=0";
            Query += " AND isnull(Artigo.CDU_IDWORDPRESS,'0')<>'0'";
            Query += " order by Artigo";

            StdBELista objListArtigos = Motor.Consulta(Query);
            objListArtigos.NoInicio();

            if (!objListArtigos.NoFim())
            {
                DaLog(" ***************** Remoção dos Dados (Artigos) do Site - Iniciada ***************** ");

                while (!objListArtigos.NoFim())
                {
                    ArtigoID = objListArtigos.Valor(0).ToString();
                    WordPressID = objListArtigos.Valor(1).ToString();

                    try
                    {
                        DeleteWoocommerceProduct(WordPressID);
                        // Setting the ID back to '0' takes the article out of this query on the
                        // next run. Single quotes in the code are doubled so the literal stays
                        // valid SQL.
                        Utils.ExecutaSql(string.Format("Update Artigo Set CDU_IDWORDPRESS='0' Where Artigo='{0}'", ArtigoID.Replace("'", "''")));
                        DaLog(string.Format("Dados do artigo '{0}' eliminados do site", ArtigoID));

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    objListArtigos.Seguinte();
                }
                DaLog(" ***************** Remoção dos Dados (Artigos) do Site - Finalizada ***************** ");
            }
        }
        #endregion ARTIGOS


        #region CLIENTES

        /// <summary>
        /// Pushes each customer flagged for export (CDU_ExportaWordpress=1) to the site, one
        /// IntegrateCustomer call per row. In demo mode only the first ten by code are taken.
        /// Otherwise a customer is taken only when it has no Clientes row in TDU_SyncWordpress or
        /// its row version is newer than the stored one.
        /// </summary>
        private void IntegraClientes()
        {
            String erros = "";
            int cont = 0;
            string Query = "";

            BasBE100.BasBECliente Cliente = new BasBE100.BasBECliente();
            BasBE100.BasBEContactos objListaContactos = new BasBE100.BasBEContactos();

            DaLog(" ***************** Sincronização de Clientes - Inicializada ***************** ");

            Query = " ";
            // The demo query already limits the list with Top 10, and the counter check in the
            // loop stops at the same count.
            if (clsDadosWordpress.IsDemoVersion)
            {
                Query += " select Top 10 cliente";
                Query += " from clientes WITH (NOLOCK)";
                Query += " Where 1=1";
                Query += " AND isnull(Clientes.CDU_ExportaWordpress,0)=1";
                Query += " order by cliente";
            }
            else
            {
                Query += " select distinct clientes.cliente";
                Query += " from clientes WITH (NOLOCK)";
                Query += " LEFT JOIN [dbo].[TDU_SyncWordpress] TDU WITH (NOLOCK) on clientes.cliente=Tdu.CDU_Codigo AND TDU.CDU_Tabela='Clientes'";
                Query += " Where 1=1 ";
                // VersaoUltAct is turned into its 8-byte hex text with style 1, such as
                // "0x00000000000007D1". Because these strings have a fixed length, comparing them
                // as text orders them the same way as the versions. A NULL stored version means
                // the customer was never synced.
                Query += " AND (CONVERT(NVARCHAR(MAX), CONVERT(BINARY(8), clientes.VersaoUltAct), 1)>TDU.CDU_VersaoUltAct OR TDU.CDU_VersaoUltAct IS NULL)";
                Query += " AND isnull(Clientes.CDU_ExportaWordpress,0)=1";
            }



            StdBELista objListCli = Motor.Consulta(Query);
            objListCli.NoInicio();
            while (!objListCli.NoFim())
            {
                // Each customer is reloaded in full, and its contacts are read with entity type
                // "C", before being handed to IntegrateCustomer.
                Cliente = Motor.Base.Clientes.Edita(objListCli.Valor(0).ToString());
                objListaContactos = Motor.Base.Contactos.ListaContactosDaEntidade("C", Cliente.Cliente);

                // Erros is reset inside IntegrateCustomer on every call, so it never builds up
                // across customers.
                IntegrateCustomer(Cliente, objListaContactos, ref erros);

                objListCli.Seguinte();
                cont += 1;

                if (cont > 9 && clsDadosWordpress.IsDemoVersion)
                {
                    break;
                }
            }

            DaLog(" ***************** Sincronização de Clientes - Finalizada ***************** ");

            CarregaLista("Clientes");
        }


        /// <summary>
        /// Builds a site customer from an ERP customer and either updates the existing site record
        /// or creates a new one, depending on the stored site ID. The username is the customer code
        /// and first_name holds the full name. The billing address carries the phone and the
        /// shipping address does not. Errors are logged and are not rethrown.
        /// </summary>
        private void IntegrateCustomer(BasBE100.BasBECliente Cliente, BasBE100.BasBEContactos Contactos, ref string Erros)
        {
            string jsonResult = "";
            string CDU_WordPressId = "";
            Erros = "";

            StdBECampos Listacampos = Cliente.CamposUtil;
            BasBE100.BasBEContacto contacto = new BasBE100.BasBEContacto();

            foreach (StdBECampo campo in Listacampos)
            {
                // The user field name is matched without regard to case; when it is absent the ID
                // stays empty and the customer is treated as new.
                if (campo.Nome.ToUpper() == "CDU_IDWORDPRESS") CDU_WordPressId = campo.Valor.ToString();
            }



            Customer objCustomer = new Customer();
            BillingAddress address = new BillingAddress();
            ShippingAddress shipaddress = new ShippingAddress();

            objCustomer.first_name = Cliente.Nome;
            objCustomer.username = Cliente.Cliente;
            // Contacts are checked in list order, and within each one Email, then EmailAssist,
            // then EmailResid. The first non-blank value wins and ends the loop. For example, a
            // first contact with no email and a second with only EmailResid gives the second
            // contact's EmailResid.
            foreach (BasBE100.BasBEContacto objContacto in Contactos)
            {
                contacto = Motor.Base.Contactos.EditaID(objContacto.ID);
                if (contacto.Email != null)
                {
                    if (contacto.Email.ToString().Trim() != "")
                    {
                        objCustomer.email = contacto.Email;
                        break;
                    }
                }
                if (contacto.EmailAssist != null)
                {
                    if (contacto.EmailAssist.ToString().Trim() != "")
                    {
                        objCustomer.email = contacto.EmailAssist;
                        break;
                    }
                }
                if (contacto.EmailResid != null)
                {
                    if (contacto.EmailResid.ToString().Trim() != "")
                    {
                        objCustomer.email = contacto.EmailResid;
                        break;
                    }
                }
            }

            // A new password is generated only for a client not yet on the site; an update keeps
            // the site's password.
            if (CDU_WordPressId.Length == 0 || CDU_WordPressId == "0") objCustomer.password = GeneratePassword();
            address.address_1 = Cliente.Morada;
            address.address_2 = Cliente.Morada2;
            address.city = Cliente.Localidade;
            address.country = Cliente.Pais;
            address.postcode = Cliente.CodigoPostal;
            address.phone = Cliente.Telefone;

            objCustomer.billing_address = address;

            shipaddress.address_1 = Cliente.Morada;
            shipaddress.address_2 = Cliente.Morada2;
            shipaddress.city = Cliente.Localidade;
            shipaddress.country = Cliente.Pais;
            shipaddress.postcode = Cliente.CodigoPostal;

            objCustomer.shipping_address = shipaddress;
            
            // A customer with no usable email is only logged; no request is sent.
            if (objCustomer.email == null)
                DaLog("Cliente - " + objCustomer.username + " - Cliente sem Email definido");
            else
            {
                try
                {
                    if (CDU_WordPressId.Length > 0 && CDU_WordPressId != "0")
                    {
                        //O CAMPO ESTÁ PREENCHIDO, ENTÃO FAZ O UPDATE - SE NÃO EXISTIR NO WORDPRESS, VAI DAR ERRO
                        jsonResult = SendHttpClientRequest<Customer>(clsDadosWordpress.wordpress_API + "customers/" + CDU_WordPressId, RequestMethod.POST, objCustomer);
                        // A failed request returns null and has already been logged.
                        if (jsonResult != null)
                        {
                            ActualizaSyncWordpress("Clientes", objCustomer.username, CDU_WordPressId, "", "", "");
                            DaLog("Cliente Atualizado - " + objCustomer.username);
                        }
                    }
                    else
                    {
                        jsonResult = SendHttpClientRequest<Customer>(clsDadosWordpress.wordpress_API + "customers", RequestMethod.POST, objCustomer);
                        // The reply wraps the customer in one outer property. This cuts from after
                        // the first ':' and drops the last character. For example,
                        // {"customer":{"id":5}} has length 21 and its first ':' at 11, so
                        // Substring(12, 8) gives {"id":5}.
                        jsonResult = jsonResult.Substring(jsonResult.IndexOf(':') + 1, jsonResult.Length - jsonResult.IndexOf(':') - 2);

                        Customer deserializado = DeserializeJSon<Customer>(jsonResult);

                        // The new site ID and the password generated above are passed on together.
                        ActualizaSyncWordpress("Clientes", objCustomer.username, deserializado.id.ToString(), objCustomer.password, "", "");
                        DaLog("Cliente Sincronizado - " + objCustomer.username);
                    }
                }
                catch (Exception e)
                {
                    DaLog("Ocorreu um Erro - Cliente - " + objCustomer.username + " - " + TrataErro(e.Message));
                }
            }
        }
        #endregion CLIENTES


        #region ENCOMENDAS
        /// <summary>
        /// Reads all site orders in one GET, and with filter[limit] set to -1, and creates a sales
        /// document for each one whose ID is not already on a CabecDoc row. A failure on one order
        /// is logged and the loop moves on; a failure to read or parse the list ends the run with
        /// one logged error.
        /// </summary>
        private void IntegraEncomendas()
        {
            DaLog(" ***************** Sincronização de Encomendas - Inicializada ***************** ");

            string jsonResult = "";
            string TipoDocExistente = "";

            try
            {
                // string.Empty is passed as the body, so SendHttpClientRequest sends no request
                // body for this GET.
                jsonResult = SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "orders", RequestMethod.GET, string.Empty, new Dictionary<string, string> { { "filter[limit]", "-1" } });
                // Unwraps the array in the same way as for customers. For example, {"orders":[]}
                // has length 13 and its first ':' at 9, so Substring(10, 2) gives [].
                jsonResult = jsonResult.Substring(jsonResult.IndexOf(':') + 1, jsonResult.Length - jsonResult.IndexOf(':') - 2);
                OrderList listOrders = DeserializeJSon<OrderList>(jsonResult);

                foreach (Order item in listOrders)
                {
                    // An order counts as imported when some document carries its site ID in
                    // CDU_IDWordPress.
                    TipoDocExistente = string.Format("select isnull(tipodoc,'') as Result from CabecDoc where CDU_IDWordPress='{0}'", item.id.ToString());
                    TipoDocExistente = DaValorAtributo(TipoDocExistente);

                    if (TipoDocExistente.Trim().Length == 0)
                    {
                        // With the box unchecked every new order is imported. With it checked,
                        // only orders whose status is processing or completed are imported,
                        // compared without regard to case.
                        if (!ChkEncomendasFechadas.Checked
                            || (ChkEncomendasFechadas.Checked &&
                            (item.status.ToUpper() == "PROCESSING" || item.status.ToUpper() == "COMPLETED")))
                        {
                            try
                            {
                                DaLog("");
                                CriaEncomenda(item);
                                DaLog("");
                            }
                            catch (Exception e)
                            {
                                DaLog(e.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DaLog("Erro ao Sincronizar Encomendas - " + e.Message);
            }
            
            DaLog(" ***************** Sincronização de Encomendas - Finalizada ***************** ");
            CarregaLista("Encomendas");
        }




        /// <summary>
        /// Runs the query and returns the first column of the first row as text. It returns "" when
        /// there are no rows or when reading the value throws. The loop body runs at most once
        /// because of the break.
        /// </summary>
        private string DaValorAtributo(string sql)
        {
            String valor = "";
            StdBELista objListaAtr = Motor.Consulta(sql);
            objListaAtr.NoInicio();

            while (!objListaAtr.NoFim())
            {
                try
                {
                    valor = objListaAtr.Valor(0).ToString();
                }
                catch (Exception)
                {
                    valor = "";
                }
                break;
            }

            return valor;
        }




        /// <summary>
        /// Turns one site order into a sales document of the configured type. The customer is found
        /// by site ID, or the default cash-sale customer is used instead. Lines that have an SKU
        /// become article lines, followed by shipping, two comment lines, totals and a save. Any
        /// unknown SKU leaves the document unsaved and throws after all lines are checked.
        /// </summary>
        private void CriaEncomenda(Order WPEncomenda)
        {
            string Cliente = "";
            string sql = "";
            string Avisos = "";

            // ClienteVD is the sales default customer, used for guest orders.
            string ClienteDefWeb = Motor.Vendas.Params.ClienteVD;
            bool ivaIncluido = false;



            //OBTÉM CLIENTE A USAR
            sql = "select top 1 cliente as Result from clientes where CDU_IDWordpress='{0}'";
            sql = string.Format(sql, WPEncomenda.customer_id);
            Cliente = DaValorAtributo(sql);

            //CASO NÃO TENHA ENCONTRADO CLIENTE, ESTÁ A CONVERTER UMA COMPRA DE 
            // CONVIDADO - VAI CRIAR DOCUMENTO COM CLIENTE DE WEB
            if (Cliente == "" || WPEncomenda.customer_id == 0)
            {
                Cliente = ClienteDefWeb;
            }



            // If neither lookup gives a customer, nothing is created and nothing is logged.
            if (Cliente != "")
            {

                //SALES DOCUMENT HEADER
                VndBE100.VndBEDocumentoVenda saleDocHeader = new VndBE100.VndBEDocumentoVenda();

                saleDocHeader.Tipodoc = clsDadosWordpress.TipoDoc;

                //VALIDA SERIE
                if (clsDadosWordpress.SerieDoc.Length > 0
                    && Motor.Base.Series.Existe("V", clsDadosWordpress.TipoDoc, clsDadosWordpress.SerieDoc))
                {
                    saleDocHeader.Serie = clsDadosWordpress.SerieDoc;
                }
                else
                {
                    saleDocHeader.Serie = Motor.Base.Series.DaSerieDefeito("V", clsDadosWordpress.TipoDoc, DateTime.Now);
                }


                //VERIFICA SE DOCUMENTO USA IVA INCLUIDO
                ivaIncluido = Motor.DSO.Plat.Utils.FBool(Motor.Base.Series.DaValorAtributo("V", clsDadosWordpress.TipoDoc, saleDocHeader.Serie, "IvaIncluido"));


                saleDocHeader.Entidade = Cliente;
                saleDocHeader.TipoEntidade = "C";
                saleDocHeader.CondPag = "1";
                saleDocHeader.ModoPag = "NUM";

                // This fills the header from the customer record. The notes and guest name and
                // address below are set after it, so they override what it filled.
                Motor.Vendas.Documentos.PreencheDadosRelacionados(saleDocHeader);

                saleDocHeader.Observacoes = WPEncomenda.note;





                //****** APENAS PARA ENCOMENDAS SEM CLIENTE CADASTRADO
                if (Cliente == ClienteDefWeb)
                {
                    saleDocHeader.Nome = WPEncomenda.customer.first_name + " " + WPEncomenda.customer.last_name;
                    saleDocHeader.Morada = WPEncomenda.billing_address.address_1;
                    saleDocHeader.Morada2 = WPEncomenda.billing_address.address_2;
                    saleDocHeader.Localidade = WPEncomenda.billing_address.city;
                    // The postcode locality is filled from the billing city.
                    saleDocHeader.LocalidadeCodigoPostal = WPEncomenda.billing_address.city;
                    saleDocHeader.CodigoPostal = WPEncomenda.billing_address.postcode;
                }
                //******









                string artigo = "";
                double quantidade = 0;
                double preco = 0;
                double desconto1 = 0;
                string armazem = "";
                string localizacao = "";

                bool erro = false;

                // Lines without an SKU are skipped without a log entry. An unknown SKU marks the
                // order as failed, but the loop goes on so that every missing article is logged.
                foreach (LineItem Linha in WPEncomenda.line_items)
                {

                    if (Linha.sku != null && Linha.sku != "")
                    {
                        artigo = Linha.sku;

                        if (!Motor.Base.Artigos.Existe(artigo))
                        {
                            DaLog("Artigo Inexistente - " + artigo);
                            erro = true;
                        }
                        else
                        {
                            armazem = Motor.Base.Artigos.DaValorAtributo(artigo, "ArmazemSugestao");

                            if (armazem.Length == 0)
                            {
                                //SE ARTIGO NÃO TEM ARMAZÉM SUGESTÃO, USA O ARMAZEM SUGESTAO DA COMPANHIA
                                armazem = Motor.Inventario.Params.ArmazemSugestao;
                            }

                            localizacao = Motor.Base.Artigos.DaValorAtributo(artigo, "LocalizacaoSugestao");

                            if (localizacao.Length == 0)
                            {
                                //SE ARTIGO NÃO TEM LOCALIZAÇÃO SUGESTÃO, USA O ARMAZÉM
                                localizacao = armazem;
                            }
                            
                            quantidade = (double)Linha.quantity;
                            // Without VAT included, the site's unit price is used as it is.
                            preco = (double)Linha.price;

                            if (ivaIncluido)
                            {
                                preco = (double)Linha.total + (double)Linha.total_tax;
                                // With VAT included, the price is the line total plus its tax, per
                                // unit. For example, a total of 20, tax of 4.6 and a quantity of 2
                                // give 12.3.
                                preco = preco / quantidade;
                            }


                            // Quantity, warehouse and location are passed by reference, so the
                            // values held after the last line are the ones used for the loading
                            // address below.
                            Motor.Vendas.Documentos.AdicionaLinha(saleDocHeader, artigo, ref quantidade, ref armazem, ref localizacao, preco, desconto1, "", 0, 0, 0, 0, 0, 2, 2, false, ivaIncluido);
                            // This message is logged as each line is added, before it is known
                            // whether the document is saved.
                            DaLog("Artigo Inserido - " + artigo);
                        }
                    }
                }





                if (!erro)
                {
                    //INFORMAÇÕES DE DESCARGA / ENTREGA
                    if (WPEncomenda.billing_address.address_1 != WPEncomenda.shipping_address.address_1)
                    {
                        BasBE100.BasBECargaDescarga cargaDescarga = saleDocHeader.CargaDescarga;

                        cargaDescarga.TipoEntidadeEntrega = "C";
                        cargaDescarga.EntidadeDescarga = saleDocHeader.Entidade;
                        cargaDescarga.UsaMoradaAlternativaEntrega = false;

                        InvBE100.InvBEArmazem infoArmazem = Motor.Inventario.Armazens.Edita(armazem);

                        cargaDescarga.MoradaCarga = infoArmazem.Morada;
                        cargaDescarga.CodPostalCarga = infoArmazem.CodigoPostal;
                        cargaDescarga.CodPostalLocalidadeCarga = infoArmazem.LocalidadeCodigoPostal;
                        cargaDescarga.LocalidadeCarga = infoArmazem.Localidade;
                        cargaDescarga.PaisCarga = infoArmazem.Pais;

                        cargaDescarga.MoradaEntrega = WPEncomenda.shipping_address.address_1;
                        cargaDescarga.Morada2Entrega = WPEncomenda.shipping_address.address_2;
                        cargaDescarga.CodPostalEntrega = WPEncomenda.shipping_address.postcode;
                        cargaDescarga.CodPostalLocalidadeEntrega = WPEncomenda.shipping_address.city;
                        cargaDescarga.LocalidadeEntrega = WPEncomenda.shipping_address.city;

                        saleDocHeader.CargaDescarga = cargaDescarga;
                    }




                    //INSERE PORTES DE ENVIO COMO LINHA ESPECIAL
                    if (WPEncomenda.total_shipping != 0m)
                    {
                        double valorFrete = (double)WPEncomenda.total_shipping;

                        Motor.Vendas.Documentos.AdicionaLinhaEspecial(saleDocHeader,
                            BasBE100.BasBETiposGcp.vdTipoLinhaEspecial.vdLinhaEspecialPortes, valorFrete, "Portes");
                    }



                    Motor.Vendas.Documentos.AdicionaLinhaEspecial(saleDocHeader,
                            BasBE100.BasBETiposGcp.vdTipoLinhaEspecial.vdLinhaEspecialComentario, 0.0, "Encomenda WooCommerce #" + WPEncomenda.id);

                    Motor.Vendas.Documentos.AdicionaLinhaEspecial(saleDocHeader,
                            BasBE100.BasBETiposGcp.vdTipoLinhaEspecial.vdLinhaEspecialComentario, 0.0, "Método de Pagamento: " + WPEncomenda.payment_details.method_title);





                    // Totals are computed after all lines, including the special ones, are in
                    // place and before the save.
                    Motor.Vendas.Documentos.CalculaValoresTotais(saleDocHeader);
                    try
                    {
                        Motor.Vendas.Documentos.Actualiza(saleDocHeader, ref Avisos);

                        if (Avisos != "") Avisos = " - Aviso - " + Avisos;

                        // Sync data is recorded only after a save that did not throw. A save error
                        // is logged here and does not reach the order loop.
                        ActualizaSyncWordpress("CabecDoc", saleDocHeader.ID, WPEncomenda.id.ToString(), "", "", "");
                        DaLog("Criação de Encomenda (" + saleDocHeader.Tipodoc + " " + saleDocHeader.Serie + "/" + saleDocHeader.NumDoc + ") " + Avisos);
                    }
                    catch (Exception e)
                    {
                        DaLog("Criação de Encomenda - Erro na Criação - " + TrataErro(e.Message));
                    }
                }
                else
                {
                    // This is caught and logged by the order loop in IntegraEncomendas, which then
                    // goes on to the next order.
                    throw new System.Exception(string.Format("Encomenda {0} não criada por artigo inexistente", WPEncomenda.id.ToString()));
                }
            }
        }
        #endregion ENCOMENDAS


        #region HTTP
        /// <summary>
        /// Sends one request to the site and returns the reply body as text. The URL is the site
        /// address plus the endpoint built by GetOAuthEndPoint for the method, endpoint and query
        /// parameters. Over https, the key and secret are also set as network credentials. The
        /// method name is used both for building the URL and as the HTTP verb.
        /// </summary>
        public string SendHttpClientRequest<T>(string endpoint, RequestMethod method, T requestBody, Dictionary<string, string> parms = null)
        {
            string requestUrl = "";
            HttpWebRequest httpRequest = null;

            try
            {
                requestUrl = clsDadosWordpress.wordpress_url + GetOAuthEndPoint(method.ToString(), endpoint, parms);

                if (clsDadosWordpress.wordpress_url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    // This sets the protocol for the whole process, so it also affects any later
                    // request made in it.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                httpRequest = (HttpWebRequest)WebRequest.Create(requestUrl);

                if (clsDadosWordpress.wordpress_url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    httpRequest.Credentials = new NetworkCredential(clsDadosWordpress.wordpress_key, clsDadosWordpress.wordpress_secret);
                }

                httpRequest.Method = method.ToString();
                httpRequest.ContentType = "application/json";

                WebResponse httpResponse;

                //ENVIA O CORPO DO PEDIDO APENAS QUANDO NÃO É TEXTO
                if (requestBody.GetType() != typeof(string))
                {
                    byte[] dadosPedido = Encoding.UTF8.GetBytes(SerializeJSon<T>(requestBody));
                    using (Stream requestStream = httpRequest.GetRequestStream())
                        requestStream.Write(dadosPedido, 0, dadosPedido.Length);
                }

                httpResponse = httpRequest.GetResponse();
                // The charset is the text after '=' in the content type. For example,
                // "application/json; charset=UTF-8" gives "UTF-8"; with no charset, UTF-8 is used.
                return GetStreamContent(httpResponse.GetResponseStream(), httpResponse.ContentType.Split('=').ElementAtOrDefault(1) ?? "UTF-8");
            }
            catch (WebException e)
            {
                // When the server did answer, the body of the error reply is logged, since it
                // usually carries the site's message. Otherwise only the exception text is logged.
                if (httpRequest != null && httpRequest.HaveResponse)
                {
                    if (e.Response != null)
                        DaLog("Erro ao recolher info do site - " + GetStreamContent(e.Response.GetResponseStream(), e.Response.ContentType.Split('=').ElementAtOrDefault(1) ?? "UTF-8"));
                    else
                        DaLog("Erro ao recolher info do site - " + e.Message);
                }
                else
                {
                    DaLog("Erro ao recolher info do site - " + e.Message);
                }

                // Web errors, with or without a reply, are logged and null is returned.
                return null;
            }
            catch (Exception e)
            {
                // Any other error is logged the same way and null is returned.
                DaLog("Erro ao recolher info do site - " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the TLS check reported no policy errors. Its
        /// signature matches the .NET remote certificate validation callback.
        /// </summary>
        private bool CertificadoValido(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion HTTP
    }
}
