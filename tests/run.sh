#!/usr/bin/env bash
cd "$(dirname "$0")/.." && dotnet build -warnaserror -v q || exit 1
u=http://127.0.0.1:5197 a=3f2b8c1e-5a47-4d9e-9b6a-2c1d0e8f7a65 p=0 f=0
dotnet bin/Debug/net10.0/QuaviNiaXTime.DouYin.API.dll --urls $u >/dev/null & trap "kill $!" EXIT
for i in {1..60}; do curl -s $u >/dev/null && break; sleep 1; done
check() { if [[ $2 =~ $3 ]]; then ((p++)); else ((f++)); echo "FAIL $1: $2"; fi; }
g() { curl -s "$u/api/douyin-api/public/users/$1?ApplicationClientId=$a&Code=abc$2"; }
check open-id "$(g open-id)" '"openId":"[0-9A-F]{64}"'
check user-info "$(g user-info '&Inviter=u1' | grep -o '"id":"[^"]*"') $(g user-info)" '^("id":"[-0-9a-f]{36}") \{\1,[^,]+$'
t() { curl -s -w ' %{http_code}' -d grant_type=DouYinMiniProgramGrantType "$@" $u/connect/token; }
check token "$(t -d code=abc -d clientId=$a)" '"access_token": "[^"]+".* 200$'
check token-no-client "$(t -d code=abc -d clientId=)" ' 500$'
check token-no-code "$(t -d code= -d clientId=$a)" '抖音快捷登录失败GetUser:.* 400$'
echo "$p passed, $f failed"; exit $((f > 0))
