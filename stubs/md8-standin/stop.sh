#!/bin/sh
# 受信器(MD8)の代用品（スタンドイン）の停止スクリプト: start.sh が起動したプロセスを PID で止め、リンクを消す。
RUN=${MD8_RUN:-/tmp/md8-standin}
for p in standin socat; do
    if [ -f "$RUN/$p.pid" ]; then
        kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
        rm -f "$RUN/$p.pid"
    fi
done
if [ -f "$RUN/usb.link" ]; then
    rm -f "$(cat "$RUN/usb.link")"
    rm -f "$RUN/usb.link"
fi
rm -f "$RUN/app" "$RUN/dev"
