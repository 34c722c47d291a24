#!/bin/sh
# 代用品（スタンドイン）の起動スクリプト: メールサーバー (SMTP と POP3、mail-standin.js / npm の smtp-server) と
# 時刻サーバー (Debian の chrony) を 127.0.0.1 で起動し、アプリの PC設定に使う値を KEY=値 で表示する。
# 必要なもの: node と npm (npm ci で smtp-server を入れる)、openssl (STARTTLS/SMTPS 用の自己署名証明書)、
# cert-sync (Debian の ca-certificates-mono、mono-devel と一緒に入る)、
# chrony (無ければ apt-get で入れる。UDP 123 番を使うので root が必要)。
#   start.sh [--no-ntp] [--user 名前] [--pass パスワード]
#   名前とパスワード (SMTP 認証と POP3 で共通) は環境変数 MAIL_USER / MAIL_PASS でもよい (既定 md8user / md8pass)。
#   ポートは環境変数 SMTP_PORT, SMTPS_PORT, SMTP_OPEN_PORT, SMTP_POP_PORT, POP3_PORT で変えられる。
# 作業フォルダは $MAIL_RUN (既定 /tmp/mail-standin)、受け取ったメールは $MAIL_RUN/mails/*.eml。止めるには stop.sh。
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
RUN=${MAIL_RUN:-/tmp/mail-standin}
NTP=1
while [ $# -gt 0 ]; do
    case "$1" in
        --no-ntp) NTP=0 ;;
        --user) MAIL_USER=$2; shift ;;
        --pass) MAIL_PASS=$2; shift ;;
        *) echo "unknown option: $1" >&2; exit 2 ;;
    esac
    shift
done
MAIL_USER=${MAIL_USER:-md8user}
MAIL_PASS=${MAIL_PASS:-md8pass}
SMTP_PORT=${SMTP_PORT:-2525}
SMTPS_PORT=${SMTPS_PORT:-2465}
SMTP_OPEN_PORT=${SMTP_OPEN_PORT:-2526}
SMTP_POP_PORT=${SMTP_POP_PORT:-2527}
POP3_PORT=${POP3_PORT:-2110}
MAIL_DIR=${MAIL_DIR:-$RUN/mails}
export MAIL_USER MAIL_PASS SMTP_PORT SMTPS_PORT SMTP_OPEN_PORT SMTP_POP_PORT POP3_PORT MAIL_DIR
mkdir -p "$RUN" "$MAIL_DIR"

# 前回の分を止める
MAIL_RUN="$RUN" sh "$HERE/stop.sh" >/dev/null 2>&1 || true

# smtp-server を作業フォルダに入れる (ロックファイルが変わったときだけ)
if [ ! -d "$RUN/node/node_modules/smtp-server" ] || ! cmp -s "$HERE/package-lock.json" "$RUN/node/package-lock.json"; then
    mkdir -p "$RUN/node"
    cp "$HERE/package.json" "$HERE/package-lock.json" "$RUN/node/"
    (cd "$RUN/node" && npm ci --no-audit --no-fund >"$RUN/npm.log" 2>&1) || { cat "$RUN/npm.log" >&2; exit 1; }
fi

# STARTTLS/SMTPS 用の自己署名証明書 (127.0.0.1)
if [ ! -f "$RUN/tls/cert.pem" ]; then
    mkdir -p "$RUN/tls"
    openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "/CN=127.0.0.1" \
        -addext "subjectAltName=IP:127.0.0.1" -addext "basicConstraints=critical,CA:FALSE" \
        -keyout "$RUN/tls/key.pem" -out "$RUN/tls/cert.pem" >"$RUN/tls/openssl.log" 2>&1 \
        || { cat "$RUN/tls/openssl.log" >&2; exit 1; }
fi
export MAIL_TLS_KEY="$RUN/tls/key.pem" MAIL_TLS_CERT="$RUN/tls/cert.pem"
# Mono はこの証明書を知らないので、$RUN/config を XDG_CONFIG_HOME とする Mono のユーザー証明書ストアにだけ入れる。
# SSL/TSL 設定 1 (SMTPS) と 2 (STARTTLS) で送るアプリはこの XDG_CONFIG_HOME で起動する。
if [ ! -d "$RUN/config/.mono/new-certs/Trust" ] || [ "$RUN/tls/cert.pem" -nt "$RUN/config/.mono/new-certs/Trust" ]; then
    rm -rf "$RUN/config"
    mkdir -p "$RUN/config"
    XDG_CONFIG_HOME="$RUN/config" cert-sync --quiet --user "$RUN/tls/cert.pem" >"$RUN/tls/cert-sync.log" 2>&1 \
        || { cat "$RUN/tls/cert-sync.log" >&2; exit 1; }
fi

# メールサーバー
NODE_PATH="$RUN/node/node_modules" node "$HERE/mail-standin.js" >"$RUN/mail.log" 2>&1 &
echo $! >"$RUN/mail.pid"
i=0
until grep -q ready "$RUN/mail.log" 2>/dev/null; do
    i=$((i + 1))
    if [ $i -gt 200 ] || ! kill -0 "$(cat "$RUN/mail.pid")" 2>/dev/null; then
        cat "$RUN/mail.log" >&2; echo "mail stand-in did not start" >&2; exit 1
    fi
    sleep 0.05
done

# 時刻サーバー (clsSntpClient は常に UDP 123 番を使う)
if [ "$NTP" = 1 ]; then
    if [ ! -x /usr/sbin/chronyd ]; then
        (apt-get install -y -qq chrony || { apt-get update -qq && apt-get install -y -qq chrony; }) >"$RUN/apt.log" 2>&1 \
            || { cat "$RUN/apt.log" >&2; exit 1; }
    fi
    printf 'include %s/chrony.conf\npidfile %s/chronyd.pid\n' "$HERE" "$RUN" >"$RUN/chrony-run.conf"
    /usr/sbin/chronyd -x -d -f "$RUN/chrony-run.conf" >"$RUN/chrony.log" 2>&1 &
    echo $! >"$RUN/chrony.pid"
    i=0
    until ss -uln 2>/dev/null | grep -q '127\.0\.0\.1:123 '; do
        i=$((i + 1))
        if [ $i -gt 200 ] || ! kill -0 "$(cat "$RUN/chrony.pid")" 2>/dev/null; then
            cat "$RUN/chrony.log" >&2; echo "chronyd did not start (UDP 123 needs root and must be free)" >&2; exit 1
        fi
        sleep 0.05
    done
fi

# アプリの PC設定に入れる値 (標準エラーには説明、標準出力には KEY=値)
cat >&2 <<EOT
PC設定 (電子メール): SMTPサーバー 127.0.0.1、送信元は任意のアドレス
  SMTP認証あり : ポート $SMTP_PORT (SSL/TSL なし か STARTTLS) / $SMTPS_PORT (SSL/TLS)、ユーザー $MAIL_USER、パスワード $MAIL_PASS、
                 LOGIN/PLAIN/CRAM-MD5 のどれでも可。SSL/TLS と STARTTLS ではアプリを XDG_CONFIG_HOME=$RUN/config で起動する
  SMTP認証あり、サーバーは認証なし : ポート $SMTP_OPEN_PORT
  SMTP認証なし (POP before SMTP) : ポート $SMTP_POP_PORT、POPサーバー 127.0.0.1 ポート $POP3_PORT、ユーザー $MAIL_USER、パスワード $MAIL_PASS
  受け取ったメール: $MAIL_DIR/*.eml
EOT
[ "$NTP" = 1 ] && echo "PC設定 (時計同期): SNTPサーバー 127.0.0.1 (UDP 123 番)" >&2
cat <<EOT
SMTP_SERVER=127.0.0.1
SMTP_PORT=$SMTP_PORT
SMTPS_PORT=$SMTPS_PORT
SMTP_OPEN_PORT=$SMTP_OPEN_PORT
SMTP_POP_PORT=$SMTP_POP_PORT
POP3_SERVER=127.0.0.1
POP3_PORT=$POP3_PORT
MAIL_USER=$MAIL_USER
MAIL_PASS=$MAIL_PASS
MAIL_DIR=$MAIL_DIR
MAIL_TLS_CERT=$MAIL_TLS_CERT
TLS_XDG_CONFIG_HOME=$RUN/config
EOT
[ "$NTP" = 1 ] && echo "SNTP_SERVER=127.0.0.1"
exit 0
