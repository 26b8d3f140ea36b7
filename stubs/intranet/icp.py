#!/usr/bin/python3
"""Stand-in for the ICP logistics service's GrabarPedido operation (not the real service).

    /usr/bin/python3 icp.py --out DIR --cert cert.pem --key key.pem [--port 8443]

SOAP 1.1 over https on 127.0.0.1 (any path, e.g. https://127.0.0.1:8443/WS_I2C/Servicios.svc),
as BasicHttpBinding sends it: SOAPAction "http://tempuri.org/IServicios/GrabarPedido", body
<GrabarPedido xmlns="http://tempuri.org/"><solicitud> with the Solicitud data members. Each
request is kept as DIR/NNNN.xml. The answer's CodResultado is 0 when the order is complete (an
IdSolicitud, a delivery address DireccionEntrega/CodigoPostal/Poblacion and at least one line,
each line with Referencia and Cantidad > 0), else 1 with DescripcionError naming what is missing.
"""
import argparse, os, ssl, threading, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

ACAO = 'http://tempuri.org/IServicios/GrabarPedido'
NS = '{http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos}'
RESPOSTA = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>'
            '<GrabarPedidoResponse xmlns="http://tempuri.org/"><GrabarPedidoResult xmlns:a="' + NS[1:-1] + '">'
            '<a:CodResultado>%d</a:CodResultado><a:DescripcionError>%s</a:DescripcionError>'
            '</GrabarPedidoResult></GrabarPedidoResponse></s:Body></s:Envelope>')
lock = threading.Lock()


def falta(pedido):
    """What the order lacks, as a list of texts; empty when it is complete."""
    def txt(el, nome):
        return ((el.find(NS + nome).text if el.find(NS + nome) is not None else None) or '').strip()
    erros = [nome for nome in ('IdSolicitud', 'DireccionEntrega', 'CodigoPostal', 'Poblacion') if not txt(pedido, nome)]
    linhas = pedido.findall(NS + 'Lineas/' + NS + 'Linea')
    if not linhas:
        erros.append('Lineas')
    for i, l in enumerate(linhas, 1):
        if not txt(l, 'Referencia'):
            erros.append('Referencia (linha %d)' % i)
        if int(txt(l, 'Cantidad') or 0) <= 0:
            erros.append('Cantidad (linha %d)' % i)
    return erros


class Icp(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        with lock:
            n = len(os.listdir(args.out)) + 1
            with open(os.path.join(args.out, '%04d.xml' % n), 'wb') as f:
                f.write(corpo)
        pedido = ET.fromstring(corpo).find('.//{http://tempuri.org/}GrabarPedido/{http://tempuri.org/}solicitud')
        if self.headers.get('SOAPAction', '').strip('"') != ACAO or pedido is None:
            codigo, texto = 2, 'Operação desconhecida: ' + self.headers.get('SOAPAction', '')
        else:
            erros = falta(pedido)
            codigo, texto = (1, 'Pedido incompleto, falta: ' + ', '.join(erros)) if erros else (0, '')
        resposta = (RESPOSTA % (codigo, escape(texto))).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(resposta)))
        self.end_headers()
        self.wfile.write(resposta)


if __name__ == '__main__':
    p = argparse.ArgumentParser()
    p.add_argument('--out', required=True)
    p.add_argument('--cert', required=True)
    p.add_argument('--key', required=True)
    p.add_argument('--port', type=int, default=8443)
    args = p.parse_args()
    os.makedirs(args.out, exist_ok=True)
    tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    tls.load_cert_chain(args.cert, args.key)
    s = ThreadingHTTPServer(('127.0.0.1', args.port), Icp)
    s.socket = tls.wrap_socket(s.socket, server_side=True)
    s.serve_forever()
