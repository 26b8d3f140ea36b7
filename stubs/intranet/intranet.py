#!/usr/bin/python3
"""Stand-in for the company intranet's XML feeds (not the real product), for FrmIntegrateIntranet.

    /usr/bin/python3 intranet.py --data DIR [--port 8480]    (listens on 127.0.0.1, plain http)

The plug-in is given the base address (InitializeIntranet's URL), e.g. http://127.0.0.1:8480/melribex/,
and asks for <base>suppliers/export.php?ARMAZEM=..&FORNECEDOR=.., orders/export.php, internet/export.php
and orders/export_icp.php. Each feed is one file in DIR, written by the person running it:
suppliers.xml, orders.xml, internet.xml, orders_icp.xml: a root element holding one element per
document. The plug-in reads children by position (element names are free; no comments or text
between elements are served), every value URL-encoded ('+' is a space):
  suppliers  0 id, 1 codigofornecedor, 2 -, 3 tipodoc (NC = credit note), 4 coddoc, 5 numdoc,
             6 data, 7 nomecentro, 8 codigocentro, 9 -, 10 codigoguia, 11 datainsercao, 12 -,
             13 contribuinte, 14 nomefornecedor, 15 observacoes, 16 idfatura, 17 condpag,
             18 linhas: 0 -, 1 referencia, 2 codbarras, 3 descricao, 4 quantidade, 5 precoun,
                        6-8 desconto1-3, 9 total, 10 precocusto
  orders     0 id (nodes of one order share it), 1 armazem, 2 data, 3 coddocloja, 4 fornecedor,
             5 numinterno, 6 tipoenc, 7 paraicp (0/0 internal doc, 1/0 ICP transfer, 0/1 purchase
             order), 8 emailfornecedor, 9 origem, 10 linhas: 0 referencia, 1 quantidade, 2 preco/conta
  internet   0 origem, 1 id (numdoc), 2 data, 3 cliente, 4 -, 5-8 morada/cp/localidade/pais fact.,
             9 clienteentrega, 10 -, 11-14 morada/cp/localidade/pais entrega, 15 condpag,
             16 contribuinte, 17 portes, 18 numinterno, 19 loja, 20 tipodoc (FA/GR), 21 armazem,
             22 linhas: 0 referencia, 1 quantidade, 2 preco, 3 desconto1, 4 desconto2
  orders_icp 0 id, 1 armazem, 2 login, 3 linhas: 0 referencia, 1 quantidade, 2 preco
A feed call with ?IDDOC=x[&IDDOCERP=y] marks document x (the id element above) exported, answers
"OK" (or an error text when no document has that id), and x is no longer served. Marks are kept
in DIR/marks.json; GET /_marks returns them as JSON. ARMAZEM/FORNECEDOR, when not empty, keep
only the supplier documents whose codigocentro/codigofornecedor equal them.
"""
import argparse, json, os, threading, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs, unquote_plus

FEEDS = {'suppliers/export.php': ('suppliers', 0), 'orders/export.php': ('orders', 0),
         'internet/export.php': ('internet', 1), 'orders/export_icp.php': ('orders_icp', 0)}
lock = threading.Lock()


def valor(doc, i):
    return unquote_plus((doc[i].text or '').strip()) if len(doc) > i else ''


class Intranet(BaseHTTPRequestHandler):
    def answer(self, code, body, ctype):
        body = body.encode('utf-8') if isinstance(body, str) else body
        self.send_response(code)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        if url.path.endswith('/_marks'):
            with lock:
                return self.answer(200, json.dumps(marks, ensure_ascii=False), 'application/json')
        feed = next((f for f in FEEDS if url.path.endswith('/' + f)), None)
        if not feed:
            return self.answer(404, 'not found', 'text/plain')
        name, idx = FEEDS[feed]
        path = os.path.join(args.data, name + '.xml')
        root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element('documentos')
        with lock:
            if 'IDDOC' in q:
                if q['IDDOC'] not in [valor(d, idx) for d in root]:
                    return self.answer(200, 'ERRO - documento inexistente: ' + q['IDDOC'], 'text/plain')
                marks.append({'feed': name, 'IDDOC': q['IDDOC'], 'IDDOCERP': q.get('IDDOCERP')})
                with open(os.path.join(args.data, 'marks.json'), 'w', encoding='utf-8') as f:
                    json.dump(marks, f, ensure_ascii=False, indent=1)
                return self.answer(200, 'OK', 'text/plain')
            feitos = {m['IDDOC'] for m in marks if m['feed'] == name}
        for d in list(root):
            if (valor(d, idx) in feitos
                    or q.get('FORNECEDOR') and valor(d, 1) != q['FORNECEDOR']
                    or q.get('ARMAZEM') and valor(d, 8).upper() != q['ARMAZEM'].upper()):
                root.remove(d)
        self.answer(200, ET.tostring(root, encoding='utf-8', xml_declaration=True), 'text/xml; charset=utf-8')


if __name__ == '__main__':
    p = argparse.ArgumentParser()
    p.add_argument('--data', required=True)
    p.add_argument('--port', type=int, default=8480)
    args = p.parse_args()
    mf = os.path.join(args.data, 'marks.json')
    marks = json.load(open(mf, encoding='utf-8')) if os.path.exists(mf) else []
    ThreadingHTTPServer(('127.0.0.1', args.port), Intranet).serve_forever()
