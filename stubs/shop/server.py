#!/usr/bin/env python3
"""Stand-in for a WooCommerce shop (not the real product): the legacy REST API wc-api/v3/ and the
WordPress xmlrpc.php media upload, as far as the plug-in uses them. It keeps what it is sent in memory,
answers from it, and checks the OAuth 1.0a (one-legged) signature that a shop on plain http requires.
Orders are only what the person running it puts in (--orders FILE, or POST wc-api/v3/orders).

  python3 server.py [PORT] [--orders FILE] [--state FILE] [--media DIR]
  env: SHOP_PORT (8089), SHOP_KEY/SHOP_SECRET (ck_test/cs_test), SHOP_USER/SHOP_PASSWORD (admin/admin)
  GET /_state answers the whole store as JSON.
"""
import argparse, base64, hashlib, hmac, json, mimetypes, os, tempfile, threading, xmlrpc.client
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, quote, unquote, urlsplit

# resource path -> (reply key for one object, store/list key, key field)
RESOURCES = {
    'products': ('product', 'products', 'id'),
    'products/categories': ('product_category', 'product_categories', 'id'),
    'products/tags': ('product_tag', 'product_tags', 'id'),
    'taxes': ('tax', 'taxes', 'id'),
    'taxes/classes': ('tax_class', 'tax_classes', 'slug'),
    'customers': ('customer', 'customers', 'id'),
    'orders': ('order', 'orders', 'id'),
}
# The whole shop; GET /_state and --state FILE show exactly this.
store = {'next_id': 1, 'products': [], 'product_categories': [], 'product_tags': [], 'taxes': [],
         'tax_classes': [{'slug': 'standard', 'name': 'Standard'}], 'customers': [], 'orders': [], 'media': []}
lock = threading.Lock()
nonces = set()
# Lists the shop hands out a page at a time: filter[limit] items (10 unless asked, -1 for all), page from 1.
PAGED = ('products', 'customers', 'orders')


class ApiError(Exception):
    def __init__(self, status, code, message):
        super().__init__(message)
        self.status, self.code = status, code


def new_id():
    store['next_id'] += 1
    return store['next_id'] - 1


def enc(text):
    return quote(text, safe='')   # RFC 3986: only A-Za-z0-9-._~ stay as they are


def check_oauth(method, host, path, query, secret, key):
    params = parse_qsl(query, keep_blank_values=True)
    given = dict(params)
    for name in ('oauth_consumer_key', 'oauth_timestamp', 'oauth_nonce', 'oauth_signature_method', 'oauth_signature'):
        if name not in given:
            raise ApiError(401, 'woocommerce_api_authentication_error', 'Missing OAuth parameter ' + name)
    if given['oauth_consumer_key'] != key:
        raise ApiError(401, 'woocommerce_api_authentication_error', 'Consumer key is invalid.')
    digest = {'HMAC-SHA1': hashlib.sha1, 'HMAC-SHA256': hashlib.sha256}.get(given['oauth_signature_method'])
    if digest is None:
        raise ApiError(401, 'woocommerce_api_authentication_error', 'Invalid signature method')
    pairs = sorted((enc(k), enc(v)) for k, v in params if k != 'oauth_signature')
    base = '&'.join([method, enc('http://' + host + path), enc('&'.join(k + '=' + v for k, v in pairs))])
    signature = base64.b64encode(hmac.new((secret + '&').encode(), base.encode(), digest).digest()).decode()
    if not hmac.compare_digest(signature, given['oauth_signature']):
        raise ApiError(401, 'woocommerce_api_authentication_error', 'Invalid signature - provided signature does not match.')
    if (given['oauth_timestamp'], given['oauth_nonce']) in nonces:
        raise ApiError(401, 'woocommerce_api_authentication_error', 'Invalid nonce - nonce has already been used.')
    nonces.add((given['oauth_timestamp'], given['oauth_nonce']))


def check_fields(resource, obj, others, creating):
    """The shop's own checks: required fields on creation, SKU and e-mail unique among the others."""
    if resource == 'products':
        if creating and not (obj.get('title') or obj.get('name')):
            raise ApiError(400, 'woocommerce_api_missing_product_title', 'Missing parameter title')
        if obj.get('sku') and any(o.get('sku') == obj['sku'] for o in others):
            raise ApiError(400, 'woocommerce_api_product_sku_already_exists', 'The SKU already exists on another product')
    elif resource == 'customers':
        if creating and not obj.get('email'):
            raise ApiError(400, 'woocommerce_api_missing_customer_email', 'Missing parameter email')
        if obj.get('email') and any((o.get('email') or '').lower() == obj['email'].lower() for o in others):
            raise ApiError(400, 'woocommerce_api_customer_email_exists', 'An account is already registered with that e-mail address')
    elif resource in ('products/categories', 'products/tags', 'taxes/classes') and creating and not obj.get('name'):
        raise ApiError(400, 'woocommerce_api_missing_name', 'Missing parameter name')


def create(resource, body):
    one, many, key = RESOURCES[resource]
    obj = dict(body)
    check_fields(resource, obj, store[many], True)
    if key == 'slug':
        obj['slug'] = obj['name'].lower().replace(' ', '-')
        if any(o['slug'] == obj['slug'] for o in store[many]):
            raise ApiError(400, 'woocommerce_api_cannot_create_tax_class', 'Tax class already exists')
    else:
        obj = dict(id=new_id(), **{k: v for k, v in obj.items() if k != 'id'})
    number_images(obj)
    store[many].append(obj)
    return obj


def number_images(obj):
    # The shop gives each product image it takes in an attachment id.
    for image in obj.get('images') or []:
        if isinstance(image, dict) and not image.get('id'):
            image['id'] = new_id()


def find(resource, ident):
    one, many, key = RESOURCES[resource]
    for obj in store[many]:
        if str(obj.get(key)) == ident:
            return obj
    raise ApiError(404, 'woocommerce_api_invalid_' + one + '_id', 'Invalid ' + one.replace('_', ' ') + ' ID or slug')


def api(method, path, body, query):
    """One wc-api/v3 call on the store: returns (status, reply)."""
    path = path.strip('/')
    if path in RESOURCES:
        one, many, _ = RESOURCES[path]
        if method == 'GET':
            limit, page = int(query.get('filter[limit]', 10)), int(query.get('page', 1))
            if path not in PAGED or limit < 0:
                return 200, {many: store[many]}
            return 200, {many: store[many][(page - 1) * limit:page * limit]}
        if method == 'POST':
            return 201, {one: create(path, body)}
    else:
        resource, _, ident = path.rpartition('/')
        if resource in RESOURCES:
            one, many, key = RESOURCES[resource]
            obj = find(resource, unquote(ident))
            if method == 'GET':
                return 200, {one: obj}
            if method in ('POST', 'PUT'):
                changed = dict(obj, **{k: v for k, v in body.items() if k != key})
                check_fields(resource, changed, [o for o in store[many] if o is not obj], False)
                number_images(changed)
                obj.clear()
                obj.update(changed)
                return 200, {one: obj}
            if method == 'DELETE':
                store[many].remove(obj)
                return 200, {one: obj}
    raise ApiError(404, 'woocommerce_api_no_route', 'No route was found matching the URL and request method')


def unwrap(resource, body):
    # Accepts both {"product": {...}} and a bare {...}.
    one = RESOURCES.get(resource, RESOURCES.get(resource.rpartition('/')[0], ('',)))[0]
    if isinstance(body, dict) and len(body) == 1 and isinstance(body.get(one), dict):
        return body[one]
    return body if isinstance(body, dict) else {}


def save_media(name, data, mime, host):
    name = os.path.basename((name or 'file').replace('\\', '/')) or 'file'
    stem, ext = os.path.splitext(name)
    n = 1
    while os.path.exists(os.path.join(args.media, name)):   # WordPress keeps earlier uploads: name-1.ext
        name, n = '%s-%d%s' % (stem, n, ext), n + 1
    with open(os.path.join(args.media, name), 'wb') as f:
        f.write(data)
    item = {'id': str(new_id()), 'file': name, 'url': 'http://%s/wp-content/uploads/%s' % (host, quote(name)),
            'type': mime or mimetypes.guess_type(name)[0] or 'application/octet-stream'}
    store['media'].append(item)
    return item


def xmlrpc_call(data, host):
    try:
        params, method = xmlrpc.client.loads(data, use_builtin_types=True)
        if method not in ('wp.uploadFile', 'metaWeblog.newMediaObject'):
            return xmlrpc.client.Fault(-32601, 'server error. requested method %s does not exist.' % method), False
        _, user, password, upload = params[:4]
        if (user, password) != (args.user, args.password):
            return xmlrpc.client.Fault(403, 'Incorrect username or password.'), False
        if not upload.get('name') or upload.get('bits') is None:
            return xmlrpc.client.Fault(500, 'Could not write file'), False
        return (save_media(upload['name'], upload['bits'], upload.get('type'), host),), True
    except Exception as e:   # a malformed call is answered as a fault, as the XML-RPC server does
        return xmlrpc.client.Fault(-32700, 'parse error. not well formed: %s' % e), False


def dump_state():
    if args.state:
        with open(args.state, 'w', encoding='utf-8') as f:
            json.dump(store, f, indent=1, ensure_ascii=False)


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'   # answers "Expect: 100-continue", which .NET sends on POST

    def reply(self, status, data, content_type='application/json; charset=UTF-8'):
        if not isinstance(data, bytes):
            data = json.dumps(data, ensure_ascii=False).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.send_header('Connection', 'close')   # no idle keep-alive sockets left in the client (Mono can stall on them at exit)
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(data)

    def handle_any(self):
        url = urlsplit(self.path)
        host = self.headers.get('Host', '%s:%d' % self.server.server_address)
        data = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        with lock:
            if '/wc-api/v3/' in url.path:
                resource = url.path.split('/wc-api/v3/', 1)[1].strip('/')
                try:
                    if not self.basic_auth():
                        check_oauth(self.command, host, url.path, url.query, args.secret, args.key)
                    try:
                        body = unwrap(resource, json.loads(data.decode('utf-8'))) if data.strip() else {}
                    except ValueError:
                        raise ApiError(400, 'woocommerce_api_invalid_json', 'The JSON body could not be read')
                    status, answer = api(self.command, resource, body, dict(parse_qsl(url.query)))
                    if self.command != 'GET':
                        dump_state()
                except ApiError as e:
                    status, answer = e.status, {'errors': [{'code': e.code, 'message': str(e)}]}
                return self.reply(status, answer)
            if url.path.endswith('/xmlrpc.php') and self.command == 'POST':
                answer, changed = xmlrpc_call(data, host)
                if changed:
                    dump_state()
                return self.reply(200, xmlrpc.client.dumps(answer, methodresponse=True).encode('utf-8'), 'text/xml; charset=UTF-8')
            if url.path == '/_state' and self.command == 'GET':
                return self.reply(200, store)
            if '/wp-content/uploads/' in url.path and self.command in ('GET', 'HEAD'):
                name = os.path.basename(unquote(url.path))
                for item in store['media']:
                    if item['file'] == name:
                        with open(os.path.join(args.media, name), 'rb') as f:
                            return self.reply(200, f.read(), item['type'])
        self.reply(404, {'errors': [{'code': 'rest_no_route', 'message': 'Not found'}]})

    def basic_auth(self):
        # The shop's key and secret also work as HTTP Basic credentials, so a person can put orders in with curl -u.
        auth = self.headers.get('Authorization', '')
        return auth.startswith('Basic ') and base64.b64decode(auth[6:]).decode() == args.key + ':' + args.secret

    do_GET = do_POST = do_PUT = do_DELETE = do_HEAD = handle_any


if __name__ == '__main__':
    env = os.environ.get
    p = argparse.ArgumentParser(description='Stand-in for a WooCommerce shop (not the real product).')
    p.add_argument('port', nargs='?', type=int, default=int(env('SHOP_PORT', '8089')))
    p.add_argument('--key', default=env('SHOP_KEY', 'ck_test'))
    p.add_argument('--secret', default=env('SHOP_SECRET', 'cs_test'))
    p.add_argument('--user', default=env('SHOP_USER', 'admin'))
    p.add_argument('--password', default=env('SHOP_PASSWORD', 'admin'))
    p.add_argument('--orders', help='JSON file with a list of orders to hold at start')
    p.add_argument('--state', help='file to write the whole store to (JSON) after each change')
    p.add_argument('--media', help='folder for uploaded files (default: a new temporary folder)')
    args = p.parse_args()
    args.media = args.media or tempfile.mkdtemp(prefix='shop-media-')
    os.makedirs(args.media, exist_ok=True)
    if args.orders:
        with open(args.orders, encoding='utf-8') as f:
            for order in json.load(f):
                create('orders', unwrap('orders', order))
    dump_state()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    print('shop stand-in on http://127.0.0.1:%d/ (media in %s)' % (args.port, args.media), flush=True)
    server.serve_forever()
