#!/bin/bash
# Stand-in for the bundle installer (CONFIG over the pipe) and, by http.server on stubs/,
# for the download, event and postback servers. Run from the repo's root.
pipe=/tmp/CoreFxPipe_OfferInstallerPipe
rm -f $pipe
python3 -m http.server 8000 --bind 127.0.0.1 --directory stubs & web=$!
python3 -c 'import socket,sys
s=socket.socket(socket.AF_UNIX);s.bind(sys.argv[1]);s.listen()
s.accept()[0].sendall(open(sys.argv[2],"rb").read())' $pipe "$1" &
trap "kill $web" EXIT
dotnet run --project src
