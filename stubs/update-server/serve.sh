#!/usr/bin/env bash
# The local update server: builds what the server holds into a folder (default: www/ here) and serves
# it on 127.0.0.1 (port $1, default 8000) with python3 -m http.server.
#   update.txt  the update description that the updater parses (code=, ExeFile=, codeupdate=, ...)
#   ncsi.txt    the connectivity-check text
#   BinA.zip    the update: the stand-in main program sasacpm.exe (version code=) and a file whose
#               name is stored in euc-kr, as a Korean zip tool writes it
#   ixderia_setup.exe  the setup that setupname= names (the same stand-in)
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-8000}"
www="${2:-$here/www}"
mkdir -p "$www"
cp "$here/update.txt" "$here/ncsi.txt" "$www/"
mcs -nologo -out:"$www/sasacpm.exe" "$here/sasacpm.cs"
python3 - "$www" <<'PY'
import sys, zipfile
class EucInfo(zipfile.ZipInfo):
    def _encodeFilenameFlags(self):
        return self.filename.encode('euc-kr'), self.flag_bits & ~0x800
www = sys.argv[1]
with zipfile.ZipFile(www + '/BinA.zip', 'w', zipfile.ZIP_DEFLATED) as z:
    z.write(www + '/sasacpm.exe', 'sasacpm.exe')
    info = EucInfo('도움말.txt'); info.compress_type = zipfile.ZIP_DEFLATED
    z.writestr(info, '업데이트된 도움말입니다.\n'.encode('euc-kr'))
PY
mv "$www/sasacpm.exe" "$www/ixderia_setup.exe"
exec python3 -m http.server "$port" --bind 127.0.0.1 --directory "$www"
