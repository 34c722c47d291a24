// 代用品（スタンドイン）: 警報メール・データ欠損メール・テストメールの送信先となるメールサーバーの代わり。
// clsMailClient (frmMenu.SendMailData) が話す相手として、127.0.0.1 で次を受け付ける。
//   SMTP (認証あり)        : AUTH LOGIN / PLAIN / CRAM-MD5、STARTTLS も可 (SSL/TSL 設定 0 と 2)
//   SMTPS (認証あり)       : 接続直後から TLS (SSL/TSL 設定 1)
//   SMTP (認証なし)        : AUTH を出さない (SMTP 認証オン・方式なしの送信)
//   SMTP (POP before SMTP) : AUTH を出さず、直前に POP3 でログインした場合だけ MAIL FROM を受け付ける
//   POP3                   : USER / PASS / STAT / QUIT だけの最小応答 (POP before SMTP 用)
// SMTP サーバー本体は npm の smtp-server。受け取ったメールは 1 通 1 ファイル (.eml) でフォルダに置く。
// 設定は環境変数 (start.sh が渡す) か引数 --user/--pass/--dir。
'use strict';

const fs = require('fs');
const net = require('net');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const HOST = '127.0.0.1';

function arg(name, envName, def) {
    const i = process.argv.indexOf('--' + name);
    if (i >= 0 && i + 1 < process.argv.length) {
        return process.argv[i + 1];
    }
    return process.env[envName] !== undefined && process.env[envName] !== '' ? process.env[envName] : def;
}

const USER = arg('user', 'MAIL_USER', 'md8user');
const PASS = arg('pass', 'MAIL_PASS', 'md8pass');
const MAIL_DIR = arg('dir', 'MAIL_DIR', path.join(process.cwd(), 'mails'));
const PORT_AUTH = Number(arg('smtp-port', 'SMTP_PORT', '2525'));
const PORT_SMTPS = Number(arg('smtps-port', 'SMTPS_PORT', '2465'));
const PORT_OPEN = Number(arg('open-port', 'SMTP_OPEN_PORT', '2526'));
const PORT_POPSMTP = Number(arg('popsmtp-port', 'SMTP_POP_PORT', '2527'));
const PORT_POP3 = Number(arg('pop3-port', 'POP3_PORT', '2110'));
// POP でログインしてから SMTP の送信を受け付ける秒数
const POP_WINDOW = Number(arg('pop-window', 'POP_WINDOW', '600'));
const TLS_KEY = arg('tls-key', 'MAIL_TLS_KEY', '');
const TLS_CERT = arg('tls-cert', 'MAIL_TLS_CERT', '');

fs.mkdirSync(MAIL_DIR, { recursive: true });

// POP3 でログインに成功したアドレスと時刻 (POP before SMTP)
const popLogins = new Map();
let mailSeq = 0;

function log(msg) {
    process.stdout.write(new Date().toISOString() + ' ' + msg + '\n');
}

// 受け取ったメールを 1 ファイルに保存する。先頭に封筒の情報をヘッダーとして付ける。
function saveMail(kind, session, raw) {
    mailSeq++;
    const name = Date.now() + '-' + process.pid + '-' + mailSeq + '.eml';
    const head =
        'X-Stand-In-Port: ' + kind + '\r\n' +
        'X-Stand-In-Auth: ' + (session.user ? session.user.method + ' ' + session.user.name : kind === 'popsmtp' ? 'pop-before-smtp' : 'none') + '\r\n' +
        'X-Stand-In-Mail-From: ' + (session.envelope.mailFrom ? session.envelope.mailFrom.address : '') + '\r\n' +
        'X-Stand-In-Rcpt-To: ' + session.envelope.rcptTo.map(r => r.address).join(', ') + '\r\n';
    const tmp = path.join(MAIL_DIR, name + '.tmp');
    fs.writeFileSync(tmp, Buffer.concat([Buffer.from(head, 'ascii'), raw]));
    fs.renameSync(tmp, path.join(MAIL_DIR, name));
    log('mail ' + kind + ' saved ' + name);
    return name;
}

function onData(kind) {
    return (stream, session, callback) => {
        const chunks = [];
        stream.on('data', c => chunks.push(c));
        stream.on('end', () => {
            try {
                const name = saveMail(kind, session, Buffer.concat(chunks));
                callback(null, 'Saved as ' + name);
            } catch (e) {
                callback(new Error('Could not save the mail: ' + e.message));
            }
        });
    };
}

// AUTH LOGIN / PLAIN は名前とパスワードを、CRAM-MD5 は応答を確かめる
function onAuth(auth, session, callback) {
    let ok;
    if (auth.method === 'CRAM-MD5') {
        ok = auth.username === USER && auth.validatePassword(PASS);
    } else {
        ok = auth.username === USER && auth.password === PASS;
    }
    log('auth ' + auth.method + ' user=' + auth.username + ' ' + (ok ? 'ok' : 'failed'));
    if (!ok) {
        const err = new Error('Authentication credentials invalid');
        err.responseCode = 535;
        return callback(err);
    }
    callback(null, { user: { name: auth.username, method: auth.method } });
}

const tls = {};
if (TLS_KEY && TLS_CERT) {
    tls.key = fs.readFileSync(TLS_KEY);
    tls.cert = fs.readFileSync(TLS_CERT);
}
const quiet = { logger: false, banner: 'AnalysisMD mail stand-in' };

const servers = [];

function listen(server, port, label) {
    return new Promise((resolve, reject) => {
        server.on('error', e => log(label + ' error: ' + e.message));
        server.server.once('error', reject);
        server.listen(port, HOST, () => {
            log('listening ' + label + ' ' + HOST + ':' + port);
            servers.push(server);
            resolve();
        });
    });
}

// 認証あり (STARTTLS は鍵があるときだけ)
const smtpAuth = new SMTPServer(Object.assign({}, quiet, tls, {
    authMethods: ['LOGIN', 'PLAIN', 'CRAM-MD5'],
    allowInsecureAuth: true,
    hideSTARTTLS: !(TLS_KEY && TLS_CERT),
    onAuth,
    onData: onData('auth'),
}));

// 認証あり、接続直後から TLS
const smtps = TLS_KEY && TLS_CERT ? new SMTPServer(Object.assign({}, quiet, tls, {
    secure: true,
    authMethods: ['LOGIN', 'PLAIN', 'CRAM-MD5'],
    onAuth,
    onData: onData('smtps'),
})) : null;

// 認証なし
const smtpOpen = new SMTPServer(Object.assign({}, quiet, {
    authOptional: true,
    disabledCommands: ['AUTH', 'STARTTLS'],
    onData: onData('open'),
}));

// POP before SMTP: 直前に POP3 でログインしたアドレスからだけ受け付ける
const smtpPop = new SMTPServer(Object.assign({}, quiet, {
    authOptional: true,
    disabledCommands: ['AUTH', 'STARTTLS'],
    onMailFrom(address, session, callback) {
        const t = popLogins.get(session.remoteAddress);
        if (t === undefined || Date.now() - t > POP_WINDOW * 1000) {
            log('pop-before-smtp refused for ' + session.remoteAddress);
            const err = new Error('Relay access denied: log in with POP first');
            err.responseCode = 553;
            return callback(err);
        }
        callback();
    },
    onData: onData('popsmtp'),
}));

// 最小の POP3 応答
const pop3 = net.createServer(socket => {
    let user = null;
    let authed = false;
    let buf = '';
    const send = line => socket.write(line + '\r\n');
    socket.on('error', () => {});
    send('+OK POP3 stand-in ready');
    socket.on('data', data => {
        buf += data.toString('latin1');
        let i;
        while ((i = buf.indexOf('\n')) >= 0) {
            const line = buf.slice(0, i).replace(/\r$/, '');
            buf = buf.slice(i + 1);
            const sp = line.indexOf(' ');
            const cmd = (sp < 0 ? line : line.slice(0, sp)).toUpperCase();
            const rest = sp < 0 ? '' : line.slice(sp + 1);
            if (cmd === '') {
                continue;
            } else if (cmd === 'USER') {
                user = rest;
                authed = false;
                send('+OK');
            } else if (cmd === 'PASS') {
                if (user === null) {
                    send('-ERR USER first');
                } else if (user === USER && rest === PASS) {
                    authed = true;
                    popLogins.set(socket.remoteAddress, Date.now());
                    log('pop3 login ok user=' + user + ' from ' + socket.remoteAddress);
                    send('+OK logged in');
                } else {
                    log('pop3 login failed user=' + user);
                    user = null;
                    send('-ERR invalid user name or password');
                }
            } else if (cmd === 'STAT') {
                send(authed ? '+OK 0 0' : '-ERR not logged in');
            } else if (cmd === 'QUIT') {
                send('+OK bye');
                socket.end();
                return;
            } else {
                send('-ERR unknown command');
            }
        }
    });
});

async function main() {
    await listen(smtpAuth, PORT_AUTH, 'smtp-auth');
    if (smtps) {
        await listen(smtps, PORT_SMTPS, 'smtps');
    }
    await listen(smtpOpen, PORT_OPEN, 'smtp-open');
    await listen(smtpPop, PORT_POPSMTP, 'smtp-popbeforesmtp');
    await new Promise((resolve, reject) => {
        pop3.once('error', reject);
        pop3.listen(PORT_POP3, HOST, resolve);
    });
    log('listening pop3 ' + HOST + ':' + PORT_POP3);
    log('ready');
}

function stop() {
    pop3.close();
    servers.forEach(s => s.close());
    setTimeout(() => process.exit(0), 500).unref();
}
process.on('SIGTERM', stop);
process.on('SIGINT', stop);

main().catch(e => {
    log('failed to start: ' + e.message);
    process.exit(1);
});
