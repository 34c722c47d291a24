#!/bin/sh
# 受信器(MD8)の代用品（スタンドイン）の起動スクリプト: 実機の受信器の代わりに、socat の擬似端末(pty)の組の一端で
# Md8StandIn (Modbus RTU スレーブ) を動かし、アプリが開くもう一端のパスを表示する。
# 必要なもの: dotnet, mono, socat, gcc
#   start.sh [--usb] [Md8StandIn のオプション...]    (例: --job-seconds 2 --version 534 --timeout)
#   --usb  : /dev/ttyUSB0 からアプリ側の端へリンクを張る (ポート自動検索用、root が必要)
#   --build: ビルドだけして終わる (シムのパスを表示)
# 作業フォルダは $MD8_RUN (既定 /tmp/md8-standin)。止めるには stop.sh。
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
RUN=${MD8_RUN:-/tmp/md8-standin}
mkdir -p "$RUN"
USB=0
BUILDONLY=0
ARGS=""
for a in "$@"; do
    case "$a" in
        --usb) USB=1 ;;
        --build) BUILDONLY=1 ;;
        *) ARGS="$ARGS $a" ;;
    esac
done

# LD_PRELOAD シム (Mono の SerialPort で pty を開くため、アプリ側のプロセスに使う)
if [ ! -f "$RUN/ptyshim.so" ] || [ "$HERE/ptyshim.c" -nt "$RUN/ptyshim.so" ]; then
    gcc -shared -fPIC -o "$RUN/ptyshim.so" "$HERE/ptyshim.c" -ldl
fi
# スタンドイン本体
if [ ! -f "$RUN/bin/Md8StandIn.exe" ] || [ "$HERE/Md8StandIn.cs" -nt "$RUN/bin/Md8StandIn.exe" ]; then
    dotnet build "$HERE/Md8StandIn.csproj" -nologo -v q -o "$RUN/bin" \
        -p:BaseIntermediateOutputPath="$RUN/obj/" -p:MSBuildProjectExtensionsPath="$RUN/obj/" >"$RUN/build.log" 2>&1 \
        || { cat "$RUN/build.log" >&2; exit 1; }
fi
if [ "$BUILDONLY" = 1 ]; then
    echo "$RUN/ptyshim.so"
    exit 0
fi

# 前回の分を止める
"$HERE/stop.sh" >/dev/null 2>&1 || true

# 擬似端末の組: app 側をアプリが開き、dev 側でスタンドインが答える
rm -f "$RUN/app" "$RUN/dev"
socat pty,raw,echo=0,link="$RUN/app" pty,raw,echo=0,link="$RUN/dev" >"$RUN/socat.log" 2>&1 &
echo $! >"$RUN/socat.pid"
i=0
while [ ! -e "$RUN/app" ] || [ ! -e "$RUN/dev" ]; do
    i=$((i + 1))
    [ $i -gt 100 ] && { echo "socat did not create the pty pair" >&2; exit 1; }
    sleep 0.05
done
if [ "$USB" = 1 ]; then
    ln -sf "$RUN/app" /dev/ttyUSB0
    echo /dev/ttyUSB0 >"$RUN/usb.link"
fi

# shellcheck disable=SC2086
mono "$RUN/bin/Md8StandIn.exe" "$RUN/dev" $ARGS >"$RUN/standin.log" 2>&1 &
echo $! >"$RUN/standin.pid"
i=0
until grep -q listening "$RUN/standin.log" 2>/dev/null; do
    i=$((i + 1))
    [ $i -gt 200 ] && { cat "$RUN/standin.log" >&2; echo "stand-in did not start" >&2; exit 1; }
    sleep 0.05
done

# アプリに設定するポート (PCData.SerialPort、ポート自動設定オフ) とアプリ側に付ける LD_PRELOAD
echo "$RUN/app"
echo "LD_PRELOAD=$RUN/ptyshim.so" >&2
