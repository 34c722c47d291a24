#!/bin/sh
# 代用品（スタンドイン）の停止スクリプト: start.sh が起動したメールサーバー (node) と時刻サーバー (chronyd) を PID で止める。
RUN=${MAIL_RUN:-/tmp/mail-standin}
for p in mail chrony; do
    if [ -f "$RUN/$p.pid" ]; then
        pid=$(cat "$RUN/$p.pid")
        kill "$pid" 2>/dev/null || true
        i=0
        while kill -0 "$pid" 2>/dev/null && [ $i -lt 40 ]; do
            i=$((i + 1))
            sleep 0.05
        done
        rm -f "$RUN/$p.pid"
    fi
done
rm -f "$RUN/chronyd.pid"
