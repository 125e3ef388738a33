#!/usr/bin/env bash
# Serves a WebForms site folder (its pages, web.config and bin/) on 127.0.0.1: Mono's FastCGI server on <fastcgi port>
# behind nginx on <http port>. Runs until it is stopped (Ctrl+C, SIGTERM) or one server ends, then stops both.
# usage: scripts/serve-web.sh <site folder> <fastcgi port> <http port>
set -u
if [ $# -ne 3 ]; then
  echo "usage: $0 <site folder> <fastcgi port> <http port>" >&2
  exit 2
fi
site=$(cd "$1" && pwd) || exit 1
fastcgi=$2
http=$3
work=$(mktemp -d "${TMPDIR:-/tmp}/serve-web.XXXXXX")
chmod 755 "$work"  # nginx workers (user nobody under root) keep large request bodies there
cat > "$work/nginx.conf" <<EOF
daemon off;
pid $work/nginx.pid;
error_log stderr;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $work/body;
  fastcgi_temp_path $work/fastcgi;
  proxy_temp_path $work/proxy;
  uwsgi_temp_path $work/uwsgi;
  scgi_temp_path $work/scgi;
  include /etc/nginx/mime.types;
  server {
    listen 127.0.0.1:$http;
    root $site;
    index Default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$fastcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
EOF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fastcgi &
fastcgi_pid=$!
nginx -c "$work/nginx.conf" -p "$work/" &
nginx_pid=$!
trap 'kill $fastcgi_pid $nginx_pid 2>/dev/null; wait; rm -rf "$work"' EXIT
trap 'exit 0' INT TERM
echo "Serving $site on http://127.0.0.1:$http/"
wait -n
