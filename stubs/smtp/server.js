// Stand-in for the SMTP server that the account in 環境設定 names: a small working server on
// this machine, built on the npm package smtp-server. It listens on 127.0.0.1 at port 25 and at
// port 587, writes each message it receives, whole, to one file in the mail folder, and takes
// AUTH only after STARTTLS and only for the user and password given when it starts (with none
// given, every AUTH is refused). TLS uses smtp-server's own self-signed certificate, which no
// client trusts; its security level is lowered so that Mono's TLS client, whose signature
// algorithms OpenSSL's default level refuses, can connect.
// Usage: node server.js <mail folder> [user password]
const fs = require('fs');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const [dir, user, pass] = process.argv.slice(2);
if (!dir) {
  console.error('usage: node server.js <mail folder> [user password]');
  process.exit(2);
}
fs.mkdirSync(dir, { recursive: true });
let count = 0;

for (const port of [25, 587]) {
  const server = new SMTPServer({
    authOptional: true,
    ciphers: 'DEFAULT@SECLEVEL=0',
    authMethods: ['PLAIN', 'LOGIN'],
    onAuth(auth, session, callback) {
      if (user !== undefined && auth.username === user && auth.password === pass) {
        return callback(null, { user });
      }
      return callback(new Error('Invalid username or password'));
    },
    onData(stream, session, callback) {
      const chunks = [];
      stream.on('data', (c) => chunks.push(c));
      stream.on('end', () => {
        count++;
        const file = path.join(dir, `${Date.now()}-${process.pid}-${count}.eml`);
        fs.writeFileSync(file, Buffer.concat(chunks));
        callback();
      });
    },
  });
  server.on('error', (err) => console.error(err.message));
  server.listen(port, '127.0.0.1', () => console.log(`smtp stand-in listening on 127.0.0.1:${port}`));
}
