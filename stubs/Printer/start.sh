#!/bin/sh
# The printer's stand-in: Debian's CUPS scheduler (cupsd, package cups) with its PDF printer
# (cups-pdf, package printer-driver-cups-pdf), started as a plain process in the foreground.
# Usage: start.sh <dir> <port>. cupsd keeps its files under <dir> and listens on 127.0.0.1:<port>;
# one printer, "PDF", the default, writes each job as a PDF named after the document into PDF in the
# home folder that the printing user's passwd entry names (Debian's cups-pdf.conf: Out ${HOME}/PDF).
# Programs reach it with CUPS_SERVER=127.0.0.1:<port>. Needs root, as cupsd does.
# Stops on SIGTERM, or after an hour.
set -e
dir=$(realpath -m "$1"); port=$2
mkdir -p "$dir/etc/ppd" "$dir/spool" "$dir/cache" "$dir/state" "$dir/log"
chmod 755 "$dir"
cp /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd "$dir/etc/ppd/PDF.ppd"
cat > "$dir/etc/cupsd.conf" <<CONF
Listen 127.0.0.1:$port
Browsing No
LogLevel warn
DefaultAuthType None
<Location />
  Order allow,deny
  Allow localhost
</Location>
<Policy default>
  <Limit All>
    Order deny,allow
  </Limit>
</Policy>
CONF
cat > "$dir/etc/cups-files.conf" <<CONF
ServerRoot $dir/etc
RequestRoot $dir/spool
CacheDir $dir/cache
StateDir $dir/state
ErrorLog $dir/log/error_log
AccessLog $dir/log/access_log
PageLog $dir/log/page_log
SystemGroup root
CONF
cat > "$dir/etc/printers.conf" <<CONF
<DefaultPrinter PDF>
Info Label printer stand-in (PDF)
DeviceURI cups-pdf:/
State Idle
Accepting Yes
Shared No
</DefaultPrinter>
CONF
exec timeout 3600 /usr/sbin/cupsd -f -c "$dir/etc/cupsd.conf" -s "$dir/etc/cups-files.conf"
