-- Dados de exemplo do ERP para as duas janelas (examples/start.sh carrega-os numa base de dados nova).
SET search_path = dbo, public;
INSERT INTO Familias VALUES ('F1','Ferramentas'),('F2','Jardim');
INSERT INTO SubFamilias VALUES ('F1','S1','Martelos'),('F1','S2','Chaves');
INSERT INTO Marcas VALUES ('M1','Bosch'),('M2','Makita');
INSERT INTO Iva (Iva, Descricao, Taxa) VALUES ('23','Taxa Normal',23),('6','Taxa Reduzida',6);
INSERT INTO Artigo (Artigo, Descricao, Familia, SubFamilia, Marca, Iva, StkActual, Peso, UnidadeBase) VALUES
  ('A1','Martelo','F1','S1','M1','23',5,1.5,'UN'),('A2','Chave','F1','S2','M2','6',7,0.3,'UN'),('A3','Pá','F2',NULL,'M1','23',0,2,'UN');
INSERT INTO ArtigoMoeda (Artigo, Moeda, Unidade, PVP1, PVP2, PVP3) VALUES ('A1','EUR','UN',10,8,9),('A2','EUR','UN',20,18,19),('A3','EUR','UN',30,25,29);
INSERT INTO Clientes (Cliente, Nome, Fac_Mor, Fac_Local, Fac_Cp, Pais) VALUES ('C1','Ana Silva','Rua A','Porto','4000-001','PT'),('C2','Rui Sousa','Rua B','Braga','4700-001','PT'),('VD','Venda a Dinheiro',NULL,NULL,NULL,'PT');
INSERT INTO Contactos (Id, Contacto, Nome, Email) VALUES ('00000000-0000-0000-0000-0000000000c1','CT1','Ana Silva','ana@exemplo.pt');
INSERT INTO LinhasContactoEntidades VALUES ('00000000-0000-0000-0000-0000000000c1','C','C1');
INSERT INTO Parametros VALUES ('ClienteVD','VD'),('ArmazemSugestao','ERM'),('IvaPortes','23');
INSERT INTO DocumentosVenda VALUES ('ECL','Encomenda Cliente',2);
INSERT INTO SeriesVendas (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito) VALUES ('ECL','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1);
INSERT INTO CondPag VALUES ('1','Pronto pagamento');

INSERT INTO Armazens VALUES ('ERM','Armazém central','Rua do Armazém 1','Lisboa','1000-001','Lisboa','PT'),('ICP','Armazém ICP','Rua ICP','Lisboa','1000-002','Lisboa','PT'),('01','Loja 01','Rua da Loja 1','Porto','4000-001','Porto','PT'),('0','Devoluções','Rua 0','Porto','4000-000','Porto','PT');
INSERT INTO Artigo (Artigo,Descricao,Iva,UnidadeBase,CodBarras) VALUES ('A0001','Ração gato 2kg','23','UN','5601234000011'),('A0002','Areia gato 5kg','23','UN','5601234000028'),('A0003','Coleira cão','23','UN','5601234000035');
INSERT INTO Fornecedores (Fornecedor,Nome,Pais,CondPag) VALUES ('20','Cesman','PT','1'),('1','Orniex','PT','1'),('100','Propecuaria','PT','1');
INSERT INTO Clientes (Cliente,Nome,Pais,CondPag) VALUES ('4','Lojas','PT','1'),('FS','Consumidor final','PT','1'),('L01','Loja 01','PT','1');
INSERT INTO MoradasAlternativas VALUES ('C','4','01','Rua da Loja 1','Porto','4000-001','Porto','L01','loja01@mail.example'),('C','4','0','Rua 0','Porto','4000-000','Porto','L00','loja00@mail.example');
INSERT INTO DocumentosCompra VALUES ('VFA','Fatura fornecedor',4,'P','E',true),('VNC','Nota de crédito fornecedor',4,'R','S',true),('ECF','Encomenda a fornecedor',2,'P','',false);
INSERT INTO DocumentosInternos VALUES ('ENI','Encomenda interna',1,'P','');
INSERT INTO DocumentosStk VALUES ('TRA','Transferência',3);
INSERT INTO DocumentosVenda VALUES ('FA','Fatura',4),('GR','Guia de remessa',3),('GT','Guia de transporte',3);
INSERT INTO SeriesCompras (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito) VALUES ('VFA','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1),('VNC','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1),('ECF','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1);
INSERT INTO SeriesInternos (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito) VALUES ('ENI','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1);
INSERT INTO SeriesStocks (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito) VALUES ('TRA','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1);
INSERT INTO SeriesVendas (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito) VALUES ('FA','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1),('GR','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1),('GT','A','A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1);
INSERT INTO ArtigoMoeda (Artigo, Moeda, Unidade, PVP1, PVP2) VALUES ('A0001','EUR','UN',12.5,11),('A0002','EUR','UN',6,5),('A0003','EUR','UN',9.9,9.9);
