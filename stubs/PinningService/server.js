// Stand-in for the IPFS pinning service (Pinata's REST API) that 004 BlockchainPublisher's IPFSUploader calls: the
// three calls it makes, on 127.0.0.1, with the API key and secret given at start.
//   POST   /pinning/pinFileToIPFS   multipart "file" and "pinataMetadata" {name}: keeps the file, answers its CID
//   DELETE /pinning/unpin/<cid>     drops the pin
//   GET    /data/pinList            the pins, newest first ({count, rows: [{ipfs_pin_hash, size, date_pinned, metadata}]})
// The CID is a real one for the file as a single raw block: CIDv1, codec raw, sha2-256, base32 ("bafkrei...").
// The pins and their files live in the data folder (pins.json and one file per CID).
//   node server.js [--port 18041] [--key KEY] [--secret SECRET] [--data FOLDER]
const http = require('http');
const fs = require('fs');
const path = require('path');
const crypto = require('crypto');

const args = {};
for (let i = 2; i + 1 < process.argv.length; i += 2) args[process.argv[i].replace(/^--/, '')] = process.argv[i + 1];
const port = Number(args.port || 18041);
const key = args.key || 'quadanix-key';
const secret = args.secret || 'quadanix-secret';
const data = path.resolve(args.data || path.join(__dirname, 'pins'));
const index = path.join(data, 'pins.json');
fs.mkdirSync(data, { recursive: true });
let pins = fs.existsSync(index) ? JSON.parse(fs.readFileSync(index, 'utf8')) : [];

function cidOf(bytes) {
  const digest = crypto.createHash('sha256').update(bytes).digest();
  const raw = Buffer.concat([Buffer.from([0x01, 0x55, 0x12, 0x20]), digest]);
  const alphabet = 'abcdefghijklmnopqrstuvwxyz234567';
  let bits = 0, value = 0, text = 'b';
  for (const byte of raw) {
    value = (value << 8) | byte;
    bits += 8;
    while (bits >= 5) text += alphabet[(value >>> (bits -= 5)) & 31];
  }
  if (bits > 0) text += alphabet[(value << (5 - bits)) & 31];
  return text;
}

// The parts of a multipart/form-data body by name: {filename, data}. Names and the boundary may come quoted or not.
function formParts(body, contentType) {
  const boundary = /boundary=(?:"([^"]+)"|([^;\s]+))/i.exec(contentType || '');
  const parts = {};
  if (!boundary) return parts;
  const delimiter = Buffer.from('--' + (boundary[1] || boundary[2]));
  let start = body.indexOf(delimiter);
  while (start >= 0 && body.slice(start + delimiter.length, start + delimiter.length + 2).toString() !== '--') {
    const end = body.indexOf(delimiter, start + delimiter.length);
    if (end < 0) break;
    const part = body.slice(start + delimiter.length + 2, end - 2);
    const headEnd = part.indexOf('\r\n\r\n');
    const head = part.slice(0, headEnd).toString();
    const name = /;\s*name="?([^";\r\n]+)/i.exec(head);
    const filename = /;\s*filename="?([^";\r\n]+)/i.exec(head);
    if (name) parts[name[1]] = { filename: filename && filename[1], data: part.slice(headEnd + 4) };
    start = end;
  }
  return parts;
}

function send(response, status, body) {
  response.writeHead(status, { 'content-type': typeof body === 'string' ? 'text/plain' : 'application/json' });
  response.end(typeof body === 'string' ? body : JSON.stringify(body));
}

function handle(request, response, body) {
  if (request.headers['pinata_api_key'] !== key || request.headers['pinata_secret_api_key'] !== secret)
    return send(response, 401, { error: { reason: 'INVALID_CREDENTIALS', details: 'Invalid API key or secret' } });
  const url = new URL(request.url, 'http://127.0.0.1');

  if (request.method === 'POST' && url.pathname === '/pinning/pinFileToIPFS') {
    const form = formParts(body, request.headers['content-type']);
    if (!form.file) return send(response, 400, { error: { reason: 'NO_FILE', details: 'No file given' } });
    const bytes = form.file.data;
    const metadata = form.pinataMetadata ? JSON.parse(form.pinataMetadata.data.toString()) : {};
    const cid = cidOf(bytes);
    const timestamp = new Date().toISOString();
    fs.writeFileSync(path.join(data, cid), bytes);
    pins = pins.filter((p) => p.ipfs_pin_hash !== cid);
    pins.unshift({ ipfs_pin_hash: cid, size: bytes.length, date_pinned: timestamp, metadata: { name: metadata.name || form.file.filename } });
    fs.writeFileSync(index, JSON.stringify(pins, null, 2));
    return send(response, 200, { IpfsHash: cid, PinSize: bytes.length, Timestamp: timestamp });
  }
  if (request.method === 'DELETE' && url.pathname.startsWith('/pinning/unpin/')) {
    const cid = decodeURIComponent(url.pathname.substring('/pinning/unpin/'.length));
    if (!pins.some((p) => p.ipfs_pin_hash === cid)) return send(response, 404, { error: { reason: 'CURRENT_USER_HAS_NOT_PINNED_CID', details: cid } });
    pins = pins.filter((p) => p.ipfs_pin_hash !== cid);
    fs.rmSync(path.join(data, cid), { force: true });
    fs.writeFileSync(index, JSON.stringify(pins, null, 2));
    return send(response, 200, 'OK');
  }
  if (request.method === 'GET' && url.pathname === '/data/pinList')
    return send(response, 200, { count: pins.length, rows: pins });
  send(response, 404, { error: { reason: 'NOT_FOUND', details: request.method + ' ' + url.pathname } });
}

http
  .createServer((request, response) => {
    const chunks = [];
    request.on('data', (chunk) => chunks.push(chunk));
    request.on('end', () => {
      try {
        handle(request, response, Buffer.concat(chunks));
      } catch (e) {
        send(response, 500, { error: { reason: 'ERROR', details: e.message } });
      }
    });
  })
  .listen(port, '127.0.0.1', () => console.log(`pinning service on http://127.0.0.1:${port}/, data in ${data}`));
